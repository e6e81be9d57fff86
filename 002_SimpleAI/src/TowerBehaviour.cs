/*
 * Drives a defence tower. Once AwakeCharacter has run, each physics step accumulates two timers.
 * Every targetCheckoutInterval it prunes stale minion and hero targets and picks a main target.
 * Every shootingInterval it fires the next pooled round at that target and deals damage at once.
 * Triggers fill the minion and hero lists with enemy-layer colliders. When the
 * AttributesController reports the tower destroyed, DestroyTower stops it and plays the collapse,
 * unless isUndestructible is set.
 */
using UnityEngine;
using System.Collections.Generic;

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
	public float targetCheckoutInterval = 0.25f;	//the interval in seconds to check if new targets are in the tower's radius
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
	public bool isUndestructible;
	private bool hasShot;
	

	/// <summary>
	/// Must run before anything else. Until it does, bActive is false and both FixedUpdate and
	/// OnTriggerEnter ignore everything.
	/// </summary>
	public void AwakeCharacter()
	{
		bActive = true;
		myLayer = gameObject.layer;
		// Towers on the BlueStructures layer target RedSide units and protect BlueSide ones. Any
		// other layer is treated as red.
		bool blue = myLayer == LayerMask.NameToLayer("BlueStructures");
		enemyLayer = LayerMask.NameToLayer(blue ? "RedSide" : "BlueSide");
		otherLayer = LayerMask.NameToLayer(blue ? "BlueSide" : "RedSide");
		mortoLayer = LayerMask.NameToLayer("Dead");
		maxRange = GetComponent<SphereCollider>().radius;
		// lstAmmunition must hold at least one round, because the shooting index wraps by this
		// count.
		totalAmmunition = lstAmmunition.Count;
		attackSound = Shooter.audio;
		destroyTower = towerAnim.audio;
		// Seeds the target lists with colliders already inside range. Those never fire
		// OnTriggerEnter after activation.
		foreach(Collider col in Physics.OverlapSphere(transform.position, maxRange)) OnTriggerEnter(col);
	}
	
	void FixedUpdate ()
	{
		if(!bActive) return;
		// An undestructible tower returns from DestroyTower with bActive still set, so this check
		// repeats every step while it is destroyed.
		if(GetComponent<AttributesController>().IsDestroyed){
			DestroyTower();
			return;
		}
		checkoutTimer += Time.deltaTime;
		shootTimer += Time.deltaTime;
		if(checkoutTimer >= targetCheckoutInterval){
			checkoutTimer = 0;
			// Drops targets that are destroyed, off the enemy layer (for example dead), or beyond
			// maxRange.
			minionsTargets.RemoveAll(t => !t || t.gameObject.layer != enemyLayer || Vector3.Distance(t.position, transform.position) > maxRange);
			heroesTargets.RemoveAll(t => !t || t.gameObject.layer != enemyLayer || Vector3.Distance(t.position, transform.position) > maxRange);
			heroAttackerTarget = null;
			foreach(Transform hero in heroesTargets){
				GameObject victim = hero.GetComponent<AttributesController>().target;
				// A hero is flagged when its target is a hero on the tower's side within range. If
				// several match, the last one in the list wins.
				if(victim && victim.tag == "Hero" && victim.layer == otherLayer && Vector3.Distance(victim.transform.position, transform.position) <= maxRange) heroAttackerTarget = hero;
			}
			// The priority is: a hero attacking an allied hero, then the first minion, then the
			// first hero, else none.
			mainTarget = heroAttackerTarget ? heroAttackerTarget : minionsTargets.Count > 0 ? minionsTargets[0] : heroesTargets.Count > 0 ? heroesTargets[0] : null;
		}
		// shootTimer keeps running without a target, so a target that appears after a long idle is
		// shot in the very next step.
		if(!mainTarget || mainTarget.gameObject.layer == mortoLayer || shootTimer < shootingInterval) return;
		shootTimer = 0;
		Ammunition ammunition = lstAmmunition[shootIndex];
		// Rounds are reused in turn. For example, with 3 rounds the index goes 0, 1, 2, 0.
		shootIndex = (shootIndex + 1) % totalAmmunition;
		ammunition.transform.position = Shooter.position;
		ammunition.target = mainTarget;
		ammunition.gameObject.SetActive(true);
		ammunition.activated = true;
		attackSound.Play();
		AttributesController opponent = mainTarget.GetComponent<AttributesController>();
		opponent.myLastOpponent = gameObject;
		// Damage is applied at once on firing, not when the round arrives. The float damage is
		// truncated, so 12.9 deals 12.
		opponent.SetCurrentHealth(-(int)damage, false);
		hasShot = true;
	}
	
	private void OnTriggerEnter(Collider col) {
		if(!bActive || col.gameObject.layer != enemyLayer) return;
		// Only colliders tagged Minion or Hero are tracked. Other enemy-layer colliders are
		// ignored.
		List<Transform> targets = col.tag == "Minion" ? minionsTargets : col.tag == "Hero" ? heroesTargets : null;
		if(targets != null && !targets.Contains(col.transform)) targets.Add(col.transform);
	}
	
	private void OnTriggerExit(Collider col) {
		minionsTargets.Remove(col.transform);
		heroesTargets.Remove(col.transform);
	}
	
	private void DestroyTower()
	{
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
		// The collider is switched off only after the collapse clip has finished playing.
		Invoke("Finish", towerAnim.animation.clip.length);
	}
	
	private void Finish()
	{
		collider.enabled = false;
	}
}
