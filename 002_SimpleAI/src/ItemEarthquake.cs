/*
 * Runs a pulsing earthquake. ActivateSkill resets the pulse count, and SkillPass1 starts
 * SkillPass2 repeating every effectInterval seconds, beginning at once. Each pulse applies the
 * skill's current effect to enemy units, enemy structures, or both, found inside the
 * SphereCollider radius, and can shake the main camera. After effectTimes pulses, SkillPass3
 * resets, and CancelInvoke there stops the repetition. SetUserTeam must run before the first
 * pulse, because it picks the enemy layers used to build the mask.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class ItemEarthquake : MonoBehaviour
{
	
	private const string PLAY = "Play";
	private const string BLUE_SIDE = "BlueSide";
	private const string RED_SIDE = "RedSide";
	private const string ACTIVATE = "Activate";
	private const string DEACTIVATE = "Deactivate";
	private const string SKILL_PASS_1 = "SkillPass1";
	private const string SKILL_PASS_2 = "SkillPass2";
	private const string SKILL_PASS_3 = "SkillPass3";
	private const string ON_UPDATE = "onupdate";
	private const string ON_COMPLETE = "oncomplete";
	private const string UPDATE_VALUE = "UpdateValue";
	private const string COMPLETE_TWEEN = "CompleteTween";
	private const string TIME = "time";
	private const string DELAY = "delay";
	private const string EASE_TYPE = "easeType";
	private const string FROM = "from";
	private const string TO = "to";
	
	private GameObject 		hero;
	private Skill			skill;
	private SkillPosition 	skillPosition;
	private SkillTargets 	skillTargets;
	
	public float			effectInterval;
	
	private int				skillIndex;
	private int 			team;
	
	#region Range Control
	//range buff
	private bool affectEnemies;
	private bool affectAllies;
	
	private int enemyLayer;
	private int enemyStructures;
	
	private int allyLayer;
	private int allyStructures;
	
	public bool				 affectStructures;
	public bool				 affectUnits;
	public bool				 shakeCamera;
	public int				 effectTimes;
	public Transform		 affectedEffectPrefab;
	public List<Transform>	 affectedEffects;
	public bool				 playSoundInLoop;
	
	#endregion
	
	private int				effectedTimes;

	private int				damage;

	private bool			isUsed;
	#region Affected List
	private List<AttributesController> affectedUnits;
	#endregion
	
	// Use this for initialization
	void Start ()
	{
		skill = GetComponent<Skill>();
		skillPosition = GetComponent<SkillPosition>();
		skillTargets = GetComponent<SkillTargets>();
		ResetScript();
	}
	
	public void SetUserTeam(int userTeam)
	{
		team = userTeam;
		// The side is decided by comparison with the BlueSide layer. Any other team value is
		// treated as red, which picks the blue unit and structure layers as enemies.
		bool blue = userTeam == LayerMask.NameToLayer(BLUE_SIDE);
		allyLayer = userTeam;
		enemyLayer = LayerMask.NameToLayer(blue ? RED_SIDE : BLUE_SIDE);
		allyStructures = LayerMask.NameToLayer(blue ? "BlueStructures" : "RedStructures");
		enemyStructures = LayerMask.NameToLayer(blue ? "RedStructures" : "BlueStructures");
	}
	
	public void SetUserHero(GameObject userHero)
	{
		hero = userHero;
	}
	
	public void ActivateSkill(int indexSkill)
	{
		skillIndex = indexSkill;
		isUsed = true;
		// Zeroed on each activation so the pulse count always starts fresh.
		effectedTimes = 0;
		SkillPass1();
	}
	
	public void SkillPass1()
	{
		// A zero start delay fires the first pulse immediately. For example, with effectInterval 1
		// and effectTimes 3, pulses land at 0, 1 and 2 seconds.
		InvokeRepeating(SKILL_PASS_2, 0, effectInterval);
	}
	
	private void SkillPass2()
	{
		// One pulse: the chosen enemy units and structures inside the area take the skill's effect.
		int mask = (affectUnits ? 1 << enemyLayer : 0) | (affectStructures ? 1 << enemyStructures : 0);
		// The mask sets one bit per chosen enemy layer. For example, layers 9 and 11 with both
		// flags on give 512 | 2048 = 2560. With both flags off the mask is 0 and nothing is hit.
		foreach(RaycastHit hit in Physics.SphereCastAll(transform.position, GetComponent<SphereCollider>().radius, Vector3.up, 0, mask))
			skill.ApplyEffectCurrentAgent(hit.transform.gameObject);
		// Each pulse starts its own shake, which lasts one interval, so consecutive shakes roughly
		// cover the quake.
		if(shakeCamera) ShakePosition();
		// The pre-increment counts this pulse first, so the pulse numbered effectTimes is the last
		// one.
		if(++effectedTimes >= effectTimes) SkillPass3();
	}
	
	private void SkillPass3()
	{
		ResetScript();
	}
	
	private void ShakePosition()
	{
		// Shakes the main camera by up to 0.2 units on each axis for one effect interval.
		iTween.ShakePosition(Camera.main.gameObject, Vector3.one * 0.2f, effectInterval);
	}
	
	private void ResetScript()
	{
		// Cancels the InvokeRepeating started by SkillPass1, which ends the pulses.
		CancelInvoke();
		isUsed = false;
	}
}
