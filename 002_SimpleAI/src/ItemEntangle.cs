using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Entangle item; it roots targets and plays an animation on them for effectDuration seconds.
/// </summary>
public class ItemEntangle : MonoBehaviour
{
	private const string PLAY = "Play";
	private const string ACTIVATE = "Activate";
	private const string DEACTIVATE = "Deactivate";
	/// <summary>
	/// These must match the SkillPass method names, which are called by string.
	/// </summary>
	private const string SKILL_PASS_1 = "SkillPass1";
	private const string SKILL_PASS_2 = "SkillPass2";

	private GameObject hero;
	private bool		isUsed;
	private Skill		skill;
	private SkillPosition skillPosition;
	private SkillTargets skillTargets;
	
	private List<GameObject> affectedTargets;

	private int 		fxIndex;
	public float		effectDuration;

	private int 		team;

	private Transform	myTransform;
	
	#region Range control
	//range buff
	private bool affectEnemies;
	private bool affectAllies;

	private bool startedEffect;
	
	private int enemyLayer;
	private int allyLayer;
	
	private int currentFX;
	public Transform graphics;
	public Transform affectedGraphics;
	/// <summary>
	/// Animation clip name; it must exist on the affected graphics' Animation.
	/// </summary>
	public string affectedGraphicsAnim;
	private ParticleEmitter[] particles;
	/// <summary>
	/// Kept parallel to affectedAnims, one entry per entangled target.
	/// </summary>
	private List<Transform> 		affectedTrans;
	private List<Animation> affectedAnims;
	
	private float radius;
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
	
	public void SkillPass1()
	{
	}
	
	private void SetTarget(Transform targ)
	{
	}
	
	private void ResetScript()
	{
	}
}
