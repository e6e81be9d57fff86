/*
 * Runs a tower. On the server it keeps lists of enemy minions and heroes in its trigger sphere and
 * rechecks them every targetCheckoutInterval seconds. It shoots the chosen target every
 * shootingInterval seconds by lowering its health directly and telling the other peers to play the
 * shot. An enemy hero that is attacking a hero of the tower's side comes first, then the first
 * minion, then the first hero. Every peer checks the tower's death and plays its destruction, and
 * the collider is turned off when the animation ends. Nothing happens until AwakeCharacter has
 * run.
 */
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
	
	public float targetCheckoutInterval = 1;
	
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
	
	
public void AwakeCharacter()
    {
		bActive = true;
		myLayer = gameObject.layer;
		// The tower's side comes from its layer. BlueStructures makes RedSide the enemy; any other
		// layer makes BlueSide the enemy.
		bool blue = myLayer == LayerMask.NameToLayer("BlueStructures");
		enemyLayer = LayerMask.NameToLayer(blue ? "RedSide" : "BlueSide");
		otherLayer = LayerMask.NameToLayer(blue ? "BlueSide" : "RedSide");
		mortoLayer = LayerMask.NameToLayer("Dead");
		maxRange = GetComponent<SphereCollider>().radius;
		totalAmmunition = lstAmmunition.Count;
		attackSound = Shooter.audio;
		destroyTower = towerAnim.audio;
		// Units already in range when the tower wakes raise no enter event, so they are fed
		// through OnTriggerEnter here.
		foreach(Collider col in Physics.OverlapSphere(transform.position, maxRange)) OnTriggerEnter(col);
	}
	
	void FixedUpdate()
    {
		if(!bActive) return;
		if(GetComponent<NetAttributesController>().isDead){
			DestroyTower();
			return;
		}
		if(uLink.Network.isClient) return;
		checkoutTimer += Time.deltaTime;
		shootTimer += Time.deltaTime;
		if(checkoutTimer >= targetCheckoutInterval){
			checkoutTimer = 0;
			// Drops units that are gone, no longer on the enemy layer, or out of range.
			minionsTargets.RemoveAll(t => !t || t.gameObject.layer != enemyLayer || Vector3.Distance(t.position, transform.position) > maxRange);
			heroesTargets.RemoveAll(t => !t || t.gameObject.layer != enemyLayer || Vector3.Distance(t.position, transform.position) > maxRange);
			heroAttackerTarget = null;
			foreach(Transform hero in heroesTargets){
				GameObject victim = hero.GetComponent<NetAttributesController>().target;
				// If several heroes qualify, the last one in the list becomes the priority target.
				if(victim && victim.tag == "Hero" && victim.layer == otherLayer && Vector3.Distance(victim.transform.position, transform.position) <= maxRange) heroAttackerTarget = hero;
			}
			mainTarget = heroAttackerTarget ? heroAttackerTarget : minionsTargets.Count > 0 ? minionsTargets[0] : heroesTargets.Count > 0 ? heroesTargets[0] : null;
		}
		// A shot needs a live target and a full interval since the last shot.
		if(!mainTarget || mainTarget.gameObject.layer == mortoLayer || shootTimer < shootingInterval) return;
		shootTimer = 0;
		hasShot = true;
		// Damage is cast to int, so 2.5 deals 2.
		mainTarget.GetComponent<NetAttributesController>().SetCurrentHealth(-(int)damage, -1, false, false);
		networkView.RPC("TowerShoot", uLink.RPCMode.Others, Shooter.position, uLink.NetworkView.Get(mainTarget).viewID, damage);
	}
	
	void OnTriggerEnter(Collider col)
    {
		if(!bActive || col.gameObject.layer != enemyLayer) return;
		// On the enemy layer, only tags Minion and Hero are tracked.
		List<Transform> targets = col.tag == "Minion" ? minionsTargets : col.tag == "Hero" ? heroesTargets : null;
		if(targets != null && !targets.Contains(col.transform)) targets.Add(col.transform);
	}
	
	void OnTriggerExit(Collider col)
    {
		minionsTargets.Remove(col.transform);
		heroesTargets.Remove(col.transform);
	}
	
	void DestroyTower()
    {
		// An undestructible tower keeps working and calls this again on every step while it is
		// dead.
		if(isUndestructible) return;
		bActive = false;
		mainTarget = null;
		minionsTargets.Clear();
		heroesTargets.Clear();
		radial.SetActive(false);
		healthBar.SetActive(false);
		towerStatic.SetActive(false);
		towerAnim.SetActive(true);
		towerAnim.animation.Play();
		destroyTower.Play();
		// The collider is turned off once the destruction clip has played.
		Invoke("Finish", towerAnim.animation.clip.length);
    }
	
	void Finish()
    {
		collider.enabled = false;
	}
	
	[RPC]
	void TowerShoot(Vector3 origin, uLink.NetworkViewID target, float damageDealt) {
		NetAmmunition ammunition = lstAmmunition[shootIndex];
		// Shots cycle through the pooled ammunition. With 4 pieces, the fifth shot reuses the
		// first.
		shootIndex = (shootIndex + 1) % totalAmmunition;
		ammunition.transform.position = origin;
		ammunition.target = uLink.NetworkView.Find(target).transform;
		ammunition.gameObject.SetActive(true);
		ammunition.activated = true;
		attackSound.Play();
	}
}
