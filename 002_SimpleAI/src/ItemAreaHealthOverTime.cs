/*
 * Runs a timed area that heals over time. ActivateSkill enables the trigger collider and FX1,
 * tweens areaFX up to full scale, and calls SkillPass1 after areaFXScalingTime. SkillPass1 starts
 * the NetSkill health-over-time effect and schedules SkillPass2 after timeToFinish. SkillPass2
 * calls RemoveBuff on both team lists and on each tracked target, then resets. While the skill is
 * active, SetTarget gives each newly entering unit health over time, and UnsetTarget calls
 * RemoveBuff for a tracked unit that leaves. Start must run first, because lstTargets and the
 * Skill reference are created there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ItemAreaHealthOverTime : MonoBehaviour
{
	private const string PLAY = "Play";
	private const string ACTIVATE = "Activate";
	private const string DEACTIVATE = "Deactivate";
	private const string SKILL_PASS_1 = "SkillPass1";
	private const string SKILL_PASS_2 = "SkillPass2";
	private const string ON_UPDATE = "onupdate";
	private const string ON_COMPLETE = "oncomplete";
	private const string UPDATE_VALUE = "UpdateValue";
	private const string COMPLETE_TWEEN = "CompleteTween";
	private const string TIME = "time";
	private const string DELAY = "delay";
	private const string EASE_TYPE = "easeType";
	private const string FROM = "from";
	private const string TO = "to";
	
	private GameObject 	hero;
	private bool		isUsed;
	private Skill		skill;
	private SkillPosition skillPosition;
	private SkillTargets skillTargets;
	
	public Transform	FX1;
	public List<Transform> 	FXTargets;
	public Transform	areaFX;
	private int 		fxIndex;
	
	public float 		areaFXScalingTime;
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
	
	private List<Transform> lstTargets;
	private Transform otherParent;
	
	#endregion
	
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		skill = GetComponent<Skill>();
		skillPosition = GetComponent<SkillPosition>();
		skillTargets = GetComponent<SkillTargets>();
		lstTargets = new List<Transform>();
		ResetScript();
	}
	
	public void SetUserTeam(int userTeam)
	{
		team = userTeam;
	}
	
	public void SetUserHero(GameObject userHero)
	{
		hero = userHero;
	}
	
	public void ActivateSkill(int indexSkill)
	{
		skillIndex = indexSkill;
		// Enabling the collider starts trigger events. From this point, setting isUsed lets
		// SetTarget apply the effect to units as they enter.
		collider.enabled = isUsed = true;
		FX1.gameObject.SetActive(true);
		// The area eases from scale zero to one over areaFXScalingTime. SkillPass1 is scheduled
		// for the same time below.
		iTween.ValueTo(gameObject, iTween.Hash(FROM, Vector3.zero, TO, Vector3.one, TIME, areaFXScalingTime, EASE_TYPE, iTween.EaseType.easeOutQuad, ON_UPDATE, UPDATE_VALUE));
		Invoke(SKILL_PASS_1, areaFXScalingTime);
	}
	
	//play the skill when activated
	private void UpdateValue(Vector3 newValue)
	{
		areaFX.localScale = newValue;
	}
	
	/// <summary>
	/// Scheduled by name from ActivateSkill. It starts health over time for the area, then arms the
	/// closing pass after timeToFinish.
	/// </summary>
	public void SkillPass1()
	{
		((NetSkill)skill).ApplyHealthOverTime();
		Invoke(SKILL_PASS_2, timeToFinish);
	}
	
	private void SkillPass2()
	{
		// The area closes: everyone still inside loses what it gave.
		NetSkill net = (NetSkill)skill;
		// The concatenated team lists are copied first, so RemoveBuff works through a snapshot.
		foreach(GameObject unit in net.blueTeam.Concat(net.redTeam).ToList()) net.RemoveBuff(unit);
		foreach(Transform targ in lstTargets) net.RemoveBuff(targ.gameObject);
		ResetScript();
	}
	
	public void SetTarget(Transform targ)
	{
		// Keeps each unit in the list at most once, so repeated entry calls give no repeated
		// effect.
		if(lstTargets.Contains(targ)) return;
		lstTargets.Add(targ);
		// While the skill is idle, the unit is only recorded and receives nothing.
		if(!isUsed) return;
		((NetSkill)skill).ApplyHealthOverTimeAgent(targ.gameObject);
	}
	
	public void UnsetTarget(Transform targ)
	{
		// Only a unit that was tracked and leaves while the skill is active has RemoveBuff called
		// for it.
		if(lstTargets.Remove(targ) && isUsed) skill.RemoveBuff(targ.gameObject);
	}
	
	private void ResetScript()
	{
		// Cancels the scheduled passes, disables the collider, hides FX1 and collapses the area to
		// scale zero.
		CancelInvoke();
		collider.enabled = isUsed = false;
		FX1.gameObject.SetActive(false);
		areaFX.localScale = Vector3.zero;
	}
}
