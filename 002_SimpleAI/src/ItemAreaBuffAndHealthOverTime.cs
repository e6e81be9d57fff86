using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Area effect that combines a buff with healing over time.
/// </summary>
public class ItemAreaBuffAndHealthOverTime : MonoBehaviour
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
	/// iTween hash keys; they must keep iTween's exact spelling.
	/// </summary>
	private const string ON_UPDATE = "onupdate";
	private const string ON_COMPLETE = "oncomplete";
	/// <summary>
	/// Called by name, so it must stay the same as the UpdateValue method.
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
	
	public List<Transform> 	FXTargets;
	public Transform	areaFX;
	private int 		fxIndex;
	
	/// <summary>
	/// Seconds taken to tween the area effect to its full scale.
	/// </summary>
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
	/// <summary>
	/// Particle emitters turned on and off along with the effect.
	/// </summary>
	private ParticleEmitter[] particles;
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
	/// Public so the area trigger can register targets as they enter and leave.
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
