/*
 * Feeds the keyboard axes to the CharacterMotor each frame. Input is scaled by walkMultiplier when
 * Left Shift disagrees with defaultIsWalk, and the last facing is kept when there is no input.
 */
using UnityEngine;

public class PlatformCharacterController : MonoBehaviour {

	private CharacterMotor motor;
	
	public float walkMultiplier = 0.25f;
	
	public bool defaultIsWalk;
	
	// Use this for initialization
	void Start () {
		motor = GetComponent<CharacterMotor>();
	}
	

	
	void Update()
	{
		Vector3 directionVector = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		if (defaultIsWalk != Input.GetKey(KeyCode.LeftShift))
			directionVector *= walkMultiplier;
		motor.desiredMovementDirection = directionVector;
		if (directionVector != Vector3.zero)
			motor.desiredFacingDirection = directionVector;
	}
	
}
