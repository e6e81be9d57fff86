/*
 * Pulls enemies toward a point in repeated pulses. ActivateSkill shows the blackHole object,
 * starts the particle emitters, and fires the first pulse at once through SkillPass1. Update then
 * fires another pulse each intervalBetweenEffects seconds. Each pulse sphere-casts the collider
 * radius for enemy-layer hits, moves every collected target one step toward the centre, and
 * applies the skill's current effect to it. After timesToApplyEffect pulses, SkillPass2 resets
 * everything. SetUserTeam must run before a pulse, because it sets the enemy layer that SetTarget
 * filters on.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemBlackHole : MonoBehaviour
{
	
	private const string PLAY = "Play";
	private const string BLUE_SIDE = "BlueSide";
	private const string RED_SIDE = "RedSide";
	private const string ACTIVATE = "Activate";
	private const string DEACTIVATE = "Deactivate";
	private const string SKILL_PASS_1 = "SkillPass1";
	private const string SKILL_PASS_2 = "SkillPass2";
	private const string ON_UPDATE = "onupdate";
	private const string ON_UPDATE_PARAMS = "onupdateparams";
	private const string ON_COMPLETE = "oncomplete";
	private const string UPDATE_VALUE = "UpdateValue";
	private const string COMPLETE_TWEEN = "CompleteTween";
	private const string TIME = "time";
	private const string POSITION = "position";
	private const string DELAY = "delay";
	private const string EASE_TYPE = "easeType";
	private const string FROM = "from";
	private const string TO = "to";
	
	private GameObject 	hero;
	private bool		isUsed;
	private Skill		skill;
	private SkillPosition skillPosition;
	private SkillTargets skillTargets;
	
	public LayerMask collisionDetectionLayer;
	/// <summary>
	/// Enemies collected over the pulses. Each pulse can add new ones, and none are dropped until
	/// the reset clears the list.
	/// </summary>
	private List<GameObject> affectedTargets;

	private int 		fxIndex;
	public iTween.EaseType			easeType;
	private float		timeActive;
	private int			skillIndex;
	private int 		team;
	private Transform	myTransform;
	private bool 		bStartedEffect;
	
	#region Range control
	//range buff
	private bool affectEnemies;
	private bool affectAllies;

	private int enemyLayer;
	private int allyLayer;
	private float moveAmount;
	private float radius;
	private float ImpulseDuration;
	private int timesEffected;
	public int timesToApplyEffect;
	public float intervalBetweenEffects;
	public Transform blackHole;
	private ParticleEmitter[] particles;
	#endregion
	
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		skill = GetComponent<Skill>();
		skillPosition = GetComponent<SkillPosition>();
		skillTargets = GetComponent<SkillTargets>();
		affectedTargets = new List<GameObject>();
		particles = GetComponentsInChildren<ParticleEmitter>();
		// The pull range is the SphereCollider radius, read once in Start. Later changes to the
		// collider do not affect it.
		radius = GetComponent<SphereCollider>().radius;
		// Each pulse pulls by an equal share, so the last one brings the targets to the centre.
		moveAmount = radius / timesToApplyEffect;
		ResetScript();
	}
	
	public void SetUserTeam(int userTeam)
	{
		team = userTeam;
		allyLayer = userTeam;
		// Any team value other than the BlueSide layer counts as the red side, so in that case the
		// enemies are on BlueSide.
		enemyLayer = LayerMask.NameToLayer(userTeam == LayerMask.NameToLayer(BLUE_SIDE) ? RED_SIDE : BLUE_SIDE);
	}
	
	public void SetUserHero(GameObject userHero)
	{
		hero = userHero;
	}
	
	public void ActivateSkill(int indexSkill)
	{
		skillIndex = indexSkill;
		isUsed = true;
		blackHole.gameObject.SetActive(true);
		foreach(ParticleEmitter p in particles) p.emit = true;
		// The first pulse is applied immediately. The Update timer only starts counting once
		// SkillPass1 has set bStartedEffect.
		SkillPass1();
	}
	
	private void ApplyEffect()
	{
		// A zero-length SphereCast with radius radius returns the colliders overlapping the sphere
		// on collisionDetectionLayer. SetTarget keeps only enemy-layer objects.
		foreach(RaycastHit hit in Physics.SphereCastAll(myTransform.position, radius, Vector3.up, 0, collisionDetectionLayer)) SetTarget(hit.transform);
		foreach(GameObject target in affectedTargets){
			// MoveTowards never overshoots the centre. For example, with radius 6 and
			// timesToApplyEffect 3, moveAmount is 2, so a target at distance 5 goes to 3, then 1,
			// then 0.
			target.transform.position = Vector3.MoveTowards(target.transform.position, myTransform.position, moveAmount);
			skill.ApplyEffectCurrentAgent(target);
		}
		// The pre-increment counts this pulse before the comparison. With timesToApplyEffect 3,
		// the third pulse triggers SkillPass2. If timesToApplyEffect is 0, moveAmount is infinite
		// and the first pulse pulls targets straight to the centre and ends the skill.
		if(++timesEffected >= timesToApplyEffect) SkillPass2();
	}
	
	public void SkillPass1()
	{
		bStartedEffect = true;
		timeActive = 0;
		ApplyEffect();
	}
	
	// Update is called once per frame
	void Update () {
		if(!bStartedEffect) return;
		timeActive += Time.deltaTime;
		// timeActive builds up frame by frame. Resetting it to 0 instead of subtracting the
		// interval means any frame overshoot is dropped rather than carried into the next pulse.
		if(timeActive < intervalBetweenEffects) return;
		timeActive = 0;
		ApplyEffect();
	}
	
	private void SetTarget(Transform targ)
	{
		// Only enemy-layer objects that are not yet listed are added, so a target caught by
		// several pulses is pulled once per pulse.
		if(targ.gameObject.layer == enemyLayer && !affectedTargets.Contains(targ.gameObject)) affectedTargets.Add(targ.gameObject);
	}
	
	private void UnsetTarget(Transform targ)
	{
		affectedTargets.Remove(targ.gameObject);
	}
	
	private void SkillPass2()
	{
		ResetScript();
	}
	
	private void ShakePosition()
	{
	}
	
	private void ResetScript()
	{
		// Clearing bStartedEffect stops Update from pulsing. Zeroing timesEffected lets the next
		// activation count from the start.
		isUsed = false;
		bStartedEffect = false;
		timesEffected = 0;
		affectedTargets.Clear();
		blackHole.gameObject.SetActive(false);
		foreach(ParticleEmitter p in particles) p.emit = false;
	}
}
