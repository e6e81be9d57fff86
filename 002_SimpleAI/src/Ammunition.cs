/*
 * Moves a pooled projectile toward its target each frame and applies damage on arrival. The owning
 * character places it, sets target and activated. Update then optionally flies straight ahead for
 * NumberOfMovesForward frames before homing in. On reaching the target it calls HitEvent, which
 * deals the damage, shows the hit effect and deactivates the shot.
 */
using UnityEngine;

public class Ammunition : MonoBehaviour {

	public 		bool 			activated;
	public		Transform		target;
	public		float			speed;
	private		int				damage;
	public		GameObject		hit;
	public		GameObject		shot;
	private		Transform		myTransform;

	public 	bool		BeginShotForward;
	public 	float		NumberOfMovesForward;
	private	float		movesForward;

	void Awake () {
		myTransform = transform;
	}

	public void HitEvent()
	{
		// The shooter's damage at the moment of the hit, buffs included.
		AttributesController shooter = GetComponentInParent<AttributesController>();
		damage = (int)(shooter.damage + shooter.damageBuff);
		target.GetComponent<AttributesController>().SetCurrentHealth(-damage, false);
		if(hit){
			hit.transform.position = target.position;
			hit.SetActive(true);
		}
		FinishShot();
	}

	void FinishShot()
	{
		activated = false;
		movesForward = 0;
		if(shot) shot.SetActive(false);
	}

	void Update () {
		if(!activated) return;
		// A target destroyed in flight ends the shot without dealing damage.
		if(!target){
			FinishShot();
			return;
		}
		if(shot && !shot.activeSelf){
			shot.SetActive(true);
			if(hit) hit.SetActive(false);
		}
		float step = speed * Time.deltaTime;
		// The straight-ahead phase is counted in frames, not distance, so its length depends on
		// frame rate.
		if(BeginShotForward && movesForward < NumberOfMovesForward){
			movesForward++;
			myTransform.position += myTransform.forward * step;
			return;
		}
		// Snapping onto the target when within one step avoids overshooting it and oscillating
		// around it.
		if(Vector3.Distance(myTransform.position, target.position) <= step){
			myTransform.position = target.position;
			HitEvent();
			return;
		}
		myTransform.LookAt(target.position);
		myTransform.position = Vector3.MoveTowards(myTransform.position, target.position, step);
	}
}
