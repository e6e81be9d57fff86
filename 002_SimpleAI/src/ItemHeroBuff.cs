using UnityEngine;

/// <summary>
/// Hero buff item that shows renderer effects for timeToFinish seconds.
/// </summary>
public class ItemHeroBuff : MonoBehaviour
{
	private const string PLAY = "Play";
	private const string ACTIVATE = "Activate";
	/// <summary>
	/// These must match the SkillPass method names, which are called by string.
	/// </summary>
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
	}
	
	public void SetUserTeam(int userTeam)
	{
	}
	
	public void SetUserHero(GameObject userHero)
	{
	}
	
	public void ActivateSkill(int indexSkill)
	{
	}
	
	public void SkillPass1()
	{
	}
	
	private void SkillPass2()
	{
	}
	
	private void ResetScript()
	{
	}
}
