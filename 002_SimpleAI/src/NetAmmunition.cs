using UnityEngine;

/// <summary>
/// Projectile that flies toward target at speed, with separate hit and shot effect objects.
/// </summary>
public class NetAmmunition : MonoBehaviour
{
	public bool activated;
	public Transform target;
	public float speed;
	int damage;
	public GameObject hit;
	public GameObject shot;
	
	Transform myTransform;
	
	int shooterIndex;
	
	/// <summary>
	/// When set, the shot first moves straight ahead for NumberOfMovesForward steps before homing.
	/// </summary>
	public bool BeginShotForward;
	public float NumberOfMovesForward;
	
	void Awake() 
	{
	}
	
	public void HitEvent() {
	}
	
	void FinishShot() {
	}
	// Update is called once per frame
	
	void Update () {
	}
}
