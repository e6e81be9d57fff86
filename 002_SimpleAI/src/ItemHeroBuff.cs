/*
 * Buffs the user's hero for a set time. ActivateSkill turns on the FX renderers and calls
 * SkillPass1 at once. SkillPass1 applies the skill's buff and schedules SkillPass2 after
 * timeToFinish. SkillPass2 resets and hides the renderers.
 */
using UnityEngine;

public class ItemHeroBuff : MonoBehaviour
{
	private const string PLAY = "Play";
	private const string ACTIVATE = "Activate";
	private const string SKILL_PASS_1 = "SkillPass1";
	private const string SKILL_PASS_2 = "SkillPass2";

	private GameObject 	hero;
	
	private Skill		skill;
	private SkillPosition skillPosition;
	private SkillTargets skillTargets;
	
	public Renderer[] 		FX;
	
	public float		timeToFinish;
	private int			skillIndex;
	private int 		team;
	
	private Transform	myTransform;
	
	private bool		isUsed;
	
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
		hero = userHero;
	}
	
	public void ActivateSkill(int indexSkill)
	{
		skillIndex = indexSkill;
		isUsed = true;
		foreach(Renderer fx in FX) fx.enabled = true;
		// No growth tween here, so the buff is applied in the same call as activation.
		SkillPass1();
	}
	
	public void SkillPass1()
	{
		skill.ApplyEffectBuff();
		// The buff itself is not removed by this component. timeToFinish only sets how long the FX
		// stay visible.
		Invoke(SKILL_PASS_2, timeToFinish);
	}
	
	private void SkillPass2()
	{
		ResetScript();
	}
	
	private void ResetScript()
	{
		// CancelInvoke drops a pending SkillPass2 before the renderers are hidden.
		CancelInvoke();
		isUsed = false;
		foreach(Renderer fx in FX) fx.enabled = false;
	}
}
