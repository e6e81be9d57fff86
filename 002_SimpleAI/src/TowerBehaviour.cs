using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Defensive tower that keeps separate minion and hero target lists and fires on a timer.
/// </summary>
public class TowerBehaviour : MonoBehaviour
{
	private bool bActive;
	public Transform mainTarget;
	private Transform heroAttackerTarget;	
	public List<Transform> minionsTargets = new List<Transform>();
	public List<Transform> heroesTargets = new List<Transform>();
	public List<Ammunition> lstAmmunition = new List<Ammunition>();
	public int totalAmmunition;
	public int myLayer;
	public Transform Shooter;
	public float damage;
	/// <summary>
	/// Seconds between target scans; for example, 0.25 means four scans per second.
	/// </summary>
	public float targetCheckoutInterval = 0.25f;	//the interval in seconds to check if new targets are in the tower's radius
	/// <summary>
	/// Seconds between shots, counted separately from the target scan interval.
	/// </summary>
	public float shootingInterval = 3;	//the time between the shots
	private float checkoutTimer;
	private float shootTimer;
	private int shootIndex;
	private float maxRange;
	private int enemyLayer;
	private int otherLayer;
	private int mortoLayer;
	public GameObject radial;
	public GameObject towerStatic;
	public GameObject towerAnim;
	public GameObject healthBar;
	private AudioSource attackSound;
	private AudioSource destroyTower;
	/// <summary>
	/// When set, the tower is meant to be excluded from destruction.
	/// </summary>
	public bool isUndestructible;
	private bool hasShot;
	

	private void AwakeCharacter()
	{
	
	}
	
	void FixedUpdate ()
	{
	}
	
	/// <summary>
	/// Targets are gathered through trigger events, so the tower needs a trigger collider.
	/// </summary>
	private void OnTriggerEnter(Collider col) {
	
	}
	
	private void OnTriggerExit(Collider col) {
	
	}
	
	private void DestroyTower()
	{
	}
	
	private void Finish()
	{
	}
}
