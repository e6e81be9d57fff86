using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Area heal over time that keeps a list of targets inside the area.
/// </summary>
public class ItemAreaHealthOverTime : MonoBehaviour
{
	private const string PLAY = "Play";
	private const string ACTIVATE = "Activate";
	private const string DEACTIVATE = "Deactivate";
	/// <summary>
	/// These must match the SkillPass method names, which are called by string.
	/// </summary>
	private const string SKILL_PASS_1 = "SkillPass1";
	private const string SKILL_PASS_2 = "SkillPass2";
	/// <summary>
	/// iTween hash keys; the exact spelling is required.
	/// </summary>
	private const string ON_UPDATE = "onupdate";
	private const string ON_COMPLETE = "oncomplete";
	/// <summary>
	/// Must match the UpdateValue method, because iTween calls it by name.
	/// </summary>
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
	/// <summary>
	/// Seconds until the skill ends.
	/// </summary>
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
