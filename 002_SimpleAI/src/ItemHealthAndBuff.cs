/*
 * Plays an area that heals once and buffs. ActivateSkill enables both renderers and starts the
 * areaFX growth tween after delayToActivate. SkillPass1 fires at that same delay, applies the
 * skill's current effect and then its buff, and schedules SkillPass2 after timeToFinish.
 * SkillPass2 hides the renderers and collapses the area. Start runs ResetScript, so the area
 * starts hidden at scale zero.
 */
using UnityEngine;

public class ItemHealthAndBuff : MonoBehaviour 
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
	
	private bool			isUsed;
	private Skill 			skill;
	private SkillPosition 	skillPosition;
	private SkillTargets 	skillTargets;
	
	public Renderer 		FX1;
	public Renderer 		FX2;
	
	public Transform 		areaFX;
	
	public float			timeToFinish;
	public float			delayToActivate;
	
	private int				skillIndex;
	private int 			team;
	public float			areaFXScalingTime;
	
	private Transform		myTransform;

	
	// Use this for initialization
	void Start()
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
		FX1.enabled = FX2.enabled = true;
		// The tween waits delayToActivate and then grows the area over areaFXScalingTime. For
		// example, with delay 1 and scaling 0.5, the effects land at 1 s and the area is full at
		// 1.5 s.
		iTween.ValueTo(gameObject, iTween.Hash(FROM, Vector3.zero, TO, Vector3.one, TIME, areaFXScalingTime, EASE_TYPE, iTween.EaseType.easeOutQuad, DELAY, delayToActivate, ON_UPDATE, UPDATE_VALUE));
		// SkillPass1 is timed to the tween's start, not its end, so the effects land when the area
		// begins to grow.
		Invoke(SKILL_PASS_1, delayToActivate);
	}
	
	//play the skill when activated
	private void UpdateValue(Vector3 newValue)
	{
		areaFX.localScale = newValue;
	}

	public void SkillPass1()
	{
		// The current effect is applied before the buff, both once per activation.
		skill.ApplyEffectCurrent();
		skill.ApplyEffectBuff();
		Invoke(SKILL_PASS_2, timeToFinish);
	}
	
	private void SkillPass2()
	{
		ResetScript();
	}
	
	private void ResetScript()
	{
		// Clears any pending pass before hiding the renderers and zeroing the area's scale.
		CancelInvoke();
		isUsed = false;
		FX1.enabled = FX2.enabled = false;
		areaFX.localScale = Vector3.zero;
	}
}
