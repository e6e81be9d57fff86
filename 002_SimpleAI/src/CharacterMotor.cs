using UnityEngine;

public abstract class CharacterMotor : MonoBehaviour 
{
	// This value is used to clamp the speed - it's the fastest the player can travel in any direction.
	public float maxForwardSpeed = 10;
	/// <summary>
	/// All three limits default to 10, so speed is capped equally in every direction until tuned.
	/// </summary>
	public float maxBackwardsSpeed = 10;
	public float maxSidewaysSpeed = 10;
	
	protected Vector3 movementDirection;
	protected Vector3 facingDirection;
	
	void Start() 
	{
		facingDirection = transform.forward;
	}
	
	/// <summary>
	/// Write-only: there is no getter, so the motor can be given a direction but not asked for it.
	/// </summary>
	public Vector3 desiredMovementDirection {
		set {
			movementDirection = Vector3.ClampMagnitude(value, 1);
		}
	}
	
	public Vector3 desiredFacingDirection {
		set {
			facingDirection = Vector3.ClampMagnitude(value, 1);
		}
	}
}
