/*
 * Combines a one-shot knockback blast with a passive hero buff. ActivateSkill starts the assigned
 * emitters and runs SkillPass1. SkillPass1 pushes every enemy-layer hit within the collider radius
 * out to the radius edge on the horizontal plane, applies the current effect, and schedules
 * SkillPass2, which resets after timeToFinish. For the passive part, ChangeItemState switches one
 * flag per item level. ActivatePassive applies the skill's buff when its flag turns on, and
 * DeactivatePassive removes the buff from the stored hero when its flag turns off. Start must run
 * first, because StartMe sizes the flag array from the NetSkill's itemMaxLevel.
 */
using UnityEngine;

public class ItemConcussionBombHeroBuff : MonoBehaviour, IPassiveItem {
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

	private int 		fxIndex;
	public iTween.EaseType			easeType;
	public float		timeToFinish;
	private int			skillIndex;
	private int 		team;
	private Transform	myTransform;
	
	#region Range control
	//range buff
	private bool affectEnemies;
	private bool affectAllies;
	
	private int enemyLayer;
	private int allyLayer;
	private float moveAmount;
	private float radius;
	public float explosionImpulseTime;
	public ParticleEmitter[] particles;
	private RaycastHit 					hit;
	#endregion
	#region Passive
	/// <summary>
	/// One flag per item level, holding whether that level's passive buff has been applied. The
	/// array is sized in StartMe to itemMaxLevel.
	/// </summary>
	private bool[] isPassiveActive;
	#endregion
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		skill = GetComponent<Skill>();
		skillPosition = GetComponent<SkillPosition>();
		skillTargets = GetComponent<SkillTargets>();
		radius = GetComponent<SphereCollider>().radius;
		moveAmount = radius;
		// StartMe runs before ResetScript. ActivatePassive and DeactivatePassive index the array
		// it creates, so they need Start to have run.
		StartMe();
		ResetScript();
	}
	
	public void SetUserTeam(int userTeam)
	{
		team = userTeam;
		allyLayer = userTeam;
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
		foreach(ParticleEmitter p in particles) p.emit = true;
		SkillPass1();
	}
	
	public void SkillPass1()
	{
		foreach(RaycastHit found in Physics.SphereCastAll(myTransform.position, radius, Vector3.up, 0, collisionDetectionLayer)){
			hit = found;
			if(hit.transform.gameObject.layer != enemyLayer) continue;
			Vector3 away = hit.transform.position - myTransform.position;
			away.y = 0;
			// The pushed enemy lands moveAmount, which equals the radius, from the centre, along
			// its flattened direction and at the bomb's height.
			hit.transform.position = myTransform.position + away.normalized * moveAmount;
			skill.ApplyEffectCurrentAgent(hit.transform.gameObject);
		}
		// The blast itself is instant. The delay only sets how long the emitters run before
		// SkillPass2 resets them.
		Invoke(SKILL_PASS_2, timeToFinish);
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
		CancelInvoke();
		isUsed = false;
		foreach(ParticleEmitter p in particles) p.emit = false;
	}
	
	private void StartMe()
	{
		skill = GetComponent<Skill>();
		// The null check keeps any flags already set if StartMe runs again. The cast requires the
		// Skill to be a NetSkill.
		if(isPassiveActive == null) isPassiveActive = new bool[((NetSkill)skill).itemMaxLevel];
	}
	#region Passive
	public void ActivatePassive(int index)
	{
		// A level that is already active returns early, so repeated enable calls apply the buff
		// only once for that level.
		if(isPassiveActive[index]) return;
		isPassiveActive[index] = true;
		skill.ApplyEffectBuff();
	}
	
	private void DeactivatePassive(int index)
	{
		if(!isPassiveActive[index]) return;
		isPassiveActive[index] = false;
		// The buff is removed from the hero passed to SetUserHero, so SetUserHero must have run
		// before a disable.
		skill.RemoveBuff(hero);
	}

	#endregion

	public void ChangeItemState(int index, Item.Outtell state)
	{
		// Any state other than enable is treated as a disable.
		if(state == Item.Outtell.enable) ActivatePassive(index);
		else DeactivatePassive(index);
	}
}
