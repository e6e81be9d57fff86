/*
 * Flies a projectile from its shooter to a target. On arrival it applies the shooter's damage on
 * the server and shows the hit effect. NetAttributesController.ServerShot places, aims and
 * activates it. If BeginShotForward is set, Update first moves it straight ahead for
 * NumberOfMovesForward frames; after that it homes in on the target.
 */
using UnityEngine;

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
	
	public bool BeginShotForward;
	public float NumberOfMovesForward;
	float movesForward;
	
	void Awake() 
	{
		myTransform = transform;
	}
	
	/// <summary>
	/// The shooter is found in the parent chain at hit time. Only hero shooters pass their match
	/// index, so kill rewards go to heroes; any other shooter passes -1.
	/// </summary>
	public void HitEvent() {
		// The shooter's damage at the moment of the hit, buffs included.
		NetAttributesController shooter = GetComponentInParent<NetAttributesController>();
		damage = (int)(shooter.damage + shooter.damageBuff);
		shooterIndex = shooter.characterType == NetAttributesController.CharacterType.Hero ? shooter.matchIndex : -1;
		if(!uLink.Network.isClient) target.GetComponent<NetAttributesController>().SetCurrentHealth(-damage, shooterIndex, false, false);
		if(hit){
			hit.transform.position = target.position;
			hit.SetActive(true);
		}
		FinishShot();
	}
	
	void FinishShot() {
		activated = false;
		movesForward = 0;
		if(shot) shot.SetActive(false);
	}
	// Update is called once per frame
	
	void Update () {
		if(!activated) return;
		// If the target is destroyed in flight, the shot ends without dealing damage.
		if(!target){
			FinishShot();
			return;
		}
		if(shot && !shot.activeSelf){
			shot.SetActive(true);
			if(hit) hit.SetActive(false);
		}
		float step = speed * Time.deltaTime;
		if(BeginShotForward && movesForward < NumberOfMovesForward){
			movesForward++;
			myTransform.position += myTransform.forward * step;
			return;
		}
		// The projectile snaps onto the target when the remaining distance fits in this frame's
		// step, so it does not overshoot.
		if(Vector3.Distance(myTransform.position, target.position) <= step){
			myTransform.position = target.position;
			HitEvent();
			return;
		}
		myTransform.LookAt(target.position);
		myTransform.position = Vector3.MoveTowards(myTransform.position, target.position, step);
	}
}
