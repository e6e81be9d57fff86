/*
 * Each frame, turns the motor's desired directions into motion. It rotates toward the facing
 * direction at up to maxRotationSpeed degrees per second and moves through uLinkStrictPlatformer.
 */
using UnityEngine;

[RequireComponent(typeof(uLinkStrictPlatformer))]
public class NormalCharacterMotor : CharacterMotor {
	
	public float maxRotationSpeed = 360;
	private uLinkStrictPlatformer platformer;
	
	// Use this for initialization
	void Awake () {
		platformer = GetComponent<uLinkStrictPlatformer>();
	}
	
	void UpdateFacingDirection(){
		Vector3 facing = new Vector3(facingDirection.x, 0, facingDirection.z);
		if (facing == Vector3.zero)
			return;
		transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(facing), maxRotationSpeed * Time.deltaTime);
	}
	
	void UpdateVelocity () {
		Vector3 local = transform.InverseTransformDirection(movementDirection);
		local.x *= maxSidewaysSpeed;
		local.y = 0;
		// The sign of local z picks forward or backward speed. For example, input (0,0,-0.5) with
		// maxBackwardsSpeed 10 moves 5 units per second backward.
		local.z *= local.z > 0 ? maxForwardSpeed : maxBackwardsSpeed;
		platformer.Move(transform.TransformDirection(local) * Time.deltaTime);
	}
	
	void Update(){
		UpdateFacingDirection();
		UpdateVelocity();
	}

}
