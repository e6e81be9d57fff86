using UnityEngine;
using System.Collections.Generic;

public class NetTowerBehaviour : uLink.MonoBehaviour
{
    bool bActive = false;
	public Transform mainTarget;
	
	Transform heroAttackerTarget;
	public List<Transform> minionsTargets;
	public List<Transform> heroesTargets;

	
	public List<NetAmmunition> lstAmmunition;
	public int totalAmmunition;
	
	public int myLayer;
	
	public Transform Shooter;
	public float damage = 2.0f;
	
	/// <summary>
	/// Seconds between target checks, for example 1.
	/// </summary>
	public float targetCheckoutInterval = 1;
	
	/// <summary>
	/// Seconds between shots, for example 0.25, giving four shots per second.
	/// </summary>
	public float shootingInterval = 0.25f;
	
	float checkoutTimer = 0;
	
	float shootTimer = 0;
	
	
	int shootIndex;
	
	float maxRange;
	public GameObject radial;
	
	public GameObject towerStatic;
	public GameObject towerAnim;
	public GameObject healthBar;

    private AudioSource attackSound;
    private AudioSource destroyTower;
	
	int enemyLayer;
	int otherLayer;
	int mortoLayer;  
	
	public bool isUndestructible;
	
	int matchIndex;
	

	bool hasShot = false;
	
	
void AwakeCharacter()
    {
	}
	
	void FixedUpdate()
    {
	}
	
	void OnTriggerEnter(Collider col)
    {
	}
	
	void OnTriggerExit(Collider col)
    {
	}
	
	void DestroyTower()
    {
    }
	
	void Finish()
    {
	}
	
	[RPC]
	void TowerShoot(Vector3 origin, uLink.NetworkViewID target, float damageDealt) {
	}
}
