using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Area buff item; it scales an area effect and keeps a list of targets inside it.
/// </summary>
public class ItemAreaBuff : MonoBehaviour
{
	/// <summary>
	/// String keys used to drive effects and FSM states by name.
	/// </summary>
	private const string PLAY = "Play";
	private const string ACTIVATE = "Activate";
	private const string DEACTIVATE = "Deactivate";
	/// <summary>
	/// These must match the SkillPass1 and SkillPass2 method names, because the calls are made by
	/// string.
	/// </summary>
	private const string SKILL_PASS_1 = "SkillPass1";
	private const string SKILL_PASS_2 = "SkillPass2";
	/// <summary>
	/// Keys for iTween's argument hash; they must keep iTween's exact spelling.
	/// </summary>
	private const string ON_UPDATE = "onupdate";
	private const string ON_COMPLETE = "oncomplete";
	/// <summary>
	/// Callback names that iTween calls by string; renaming UpdateValue breaks the tween silently.
	/// </summary>
	private const string UPDATE_VALUE = "UpdateValue";
	private const string COMPLETE_TWEEN = "CompleteTween";
	private const string TIME = "time";
	private const string DELAY = "delay";
	private const string EASE_TYPE = "easeType";
	private const string FROM = "from";
	private const string TO = "to";
	
	private GameObject 	hero;
	private Skill		skill;
	private SkillPosition skillPosition;
	private SkillTargets skillTargets;
	
	public Transform	FX1;
	public List<Transform> 	FXTargets;
	public Transform	areaFX;
	private int 		fxIndex;
	
	/// <summary>
	/// Seconds until the skill ends.
	/// </summary>
	public float		timeToFinish;
	private int			skillIndex;
	private int 		team;
	
	/// <summary>
	/// Seconds taken to tween the area effect to its full scale.
	/// </summary>
	public float 		areaFXScalingTime;
	private Transform	myTransform;
	
	#region Range control
	//range buff
	private bool affectEnemies;
	private bool affectAllies;
	private int enemyLayer;
	private int allyLayer;
	private bool isUsed;
	private List<Transform> lstTargets;
	private Transform otherParent;
	
	#endregion
	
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
	
	
	//play the skill when activated
	private void UpdateValue(Vector3 newValue)
	{
	}
	
	public void SkillPass1()
	{
	}
	
	private void SkillPass2()
	{
	}
	
	/// <summary>
	/// Public so the area trigger can add and remove targets.
	/// </summary>
	public void SetTarget(Transform targ)
	{
	}
	
	public void UnsetTarget(Transform targ)
	{
	}
	
	private void ResetScript()
	{
	}
}
