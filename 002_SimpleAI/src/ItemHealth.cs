/*
 * Plays a one-time healing area. ActivateSkill enables the FX renderers, tweens areaFX from zero
 * to full scale over areaFXScalingTime, and then calls SkillPass1. SkillPass1 applies the skill's
 * current effect once and schedules SkillPass2 after timeToFinish. SkillPass2 hides the renderers
 * and collapses the area. SetUserHero takes the hero but keeps nothing.
 */
using UnityEngine;

public class ItemHealth : MonoBehaviour
{

	private const string PLAY = "Play";
	private const string ACTIVATE = "Activate";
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
	
	private Skill			skill;
	private SkillPosition 	skillPosition;
	private SkillTargets 	skillTargets;
	
	public Renderer[]		FX;
	public Transform 		areaFX;
	
	public float			timeToFinish;
	private int				skillIndex;
	private int 			team;

	public float 			areaFXScalingTime;
	private Transform		myTransform;
	
	private bool isUsed;
	
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		skill = GetComponent<Skill>();
		skillPosition = GetComponent<SkillPosition>();
		skillTargets = GetComponent<SkillTargets>();
		ResetScript();
	}
	
	public void SetUserTeam(int userTeam)
	{
		team = userTeam;
	}
	
	public void SetUserHero(GameObject userHero)
	{
	}
	
	public void ActivateSkill(int indexSkill)
	{
		skillIndex = indexSkill;
		isUsed = true;
		foreach(Renderer fx in FX) fx.enabled = true;
		// UpdateValue receives each tweened Vector3, easing out from zero to one, as the new
		// areaFX scale.
		iTween.ValueTo(gameObject, iTween.Hash(FROM, Vector3.zero, TO, Vector3.one, TIME, areaFXScalingTime, EASE_TYPE, iTween.EaseType.easeOutQuad, ON_UPDATE, UPDATE_VALUE));
		// The healing lands only once the area has finished growing, at areaFXScalingTime.
		Invoke(SKILL_PASS_1, areaFXScalingTime);
	}
	
	
	//play the skill when activated
	private void UpdateValue(Vector3 newValue)
	{
		areaFX.localScale = newValue;
	}
	
	public void SkillPass1()
	{
		// A single application. Nothing here repeats it during timeToFinish, which only sets how
		// long the visuals stay on.
		skill.ApplyEffectCurrent();
		Invoke(SKILL_PASS_2, timeToFinish);
	}
	
	private void SkillPass2()
	{
		ResetScript();
	}
	
	private void ResetScript()
	{
		// Cancels a pending pass, so the renderers are not switched off twice.
		CancelInvoke();
		isUsed = false;
		foreach(Renderer fx in FX) fx.enabled = false;
		areaFX.localScale = Vector3.zero;
	}
}
