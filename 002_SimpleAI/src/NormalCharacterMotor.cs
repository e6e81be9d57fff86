using UnityEngine;

/// <summary>
/// Unity adds a uLinkStrictPlatformer when this is attached, so platformer has one to refer to.
/// </summary>
[RequireComponent(typeof(uLinkStrictPlatformer))]
public class NormalCharacterMotor : CharacterMotor {
	
	public float maxRotationSpeed = 360;
	private uLinkStrictPlatformer platformer;
	
	// Use this for initialization
	void Awake () {
	}
	
	void UpdateFacingDirection(){
	}
	
	void UpdateVelocity () {
	}
	
	void Update(){
	}

}
