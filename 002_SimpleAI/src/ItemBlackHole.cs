using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Black hole item; it pulls affected targets in several timed pulses.
/// </summary>
public class ItemBlackHole : MonoBehaviour
{
	
	private const string PLAY = "Play";
	private const string ACTIVATE = "Activate";
	private const string DEACTIVATE = "Deactivate";
	private const string SKILL_PASS_1 = "SkillPass1";
	private const string SKILL_PASS_2 = "SkillPass2";
	private const string ON_UPDATE = "onupdate";
	/// <summary>
	/// onupdateparams carries an argument to the onupdate callback.
	/// </summary>
	private const string ON_UPDATE_PARAMS = "onupdateparams";
	private const string ON_COMPLETE = "oncomplete";
	/// <summary>
	/// Must match a method name, because iTween calls it by string.
	/// </summary>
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
	
	/// <summary>
	/// Layers checked when collecting targets inside the radius.
	/// </summary>
	public LayerMask collisionDetectionLayer;
	private List<GameObject> affectedTargets;

	private int 		fxIndex;
	public iTween.EaseType			easeType;
	private float		timeActive;
	private int			skillIndex;
	private int 		team;
	private Transform	myTransform;
	/// <summary>
	/// Marks that the effect has begun.
	/// </summary>
	private bool 		bStartedEffect;
	
	#region Range control
	//range buff
	private bool affectEnemies;
	private bool affectAllies;

	private int enemyLayer;
	private int allyLayer;
	private float moveAmount;
	private float radius;
	private float ImpulseDuration;
	/// <summary>
	/// Counts the pulses applied so far, compared against timesToApplyEffect.
	/// </summary>
	private int timesEffected;
	/// <summary>
	/// Number of pulses, spaced intervalBetweenEffects seconds apart; for example, 3 pulses at 0.5
	/// s span 1 s.
	/// </summary>
	public int timesToApplyEffect;
	public float intervalBetweenEffects;
	public Transform blackHole;
	private ParticleEmitter[] particles;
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
	
	private void ApplyEffect()
	{
	}
	
	public void SkillPass1()
	{
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void SetTarget(Transform targ)
	{
	}
	
	private void UnsetTarget(Transform targ)
	{
	}
	
	private void SkillPass2()
	{
	}
	
	private void ShakePosition()
	{
	}
	
	private void ResetScript()
	{
	}
}
