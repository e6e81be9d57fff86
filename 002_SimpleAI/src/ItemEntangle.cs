/*
 * Roots enemies caught in an area. ActivateSkill shows the area graphics and runs SkillPass1.
 * SkillPass1 sphere-casts the collider radius on the enemy layer and passes each hit to SetTarget.
 * SetTarget applies the skill's buff to that enemy and spawns a vine effect parented to it. After
 * effectDuration, ResetScript destroys every spawned effect, clears the lists and hides the
 * graphics. SetUserTeam must run first, because the cast mask comes from the enemy layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemEntangle : MonoBehaviour
{
	private const string PLAY = "Play";
	private const string BLUE_SIDE = "BlueSide";
	private const string RED_SIDE = "RedSide";
	private const string ACTIVATE = "Activate";
	private const string DEACTIVATE = "Deactivate";
	private const string SKILL_PASS_1 = "SkillPass1";
	private const string SKILL_PASS_2 = "SkillPass2";

	private GameObject hero;
	private bool		isUsed;
	private Skill		skill;
	private SkillPosition skillPosition;
	private SkillTargets skillTargets;
	
	/// <summary>
	/// Enemies already entangled in this cast. Checking this list prevents a second buff and a
	/// second vine effect on the same unit.
	/// </summary>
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
	/// Name of the clip played on each spawned vine effect. The affectedGraphics prefab must have
	/// an Animation component with that clip.
	/// </summary>
	public string affectedGraphicsAnim;
	private ParticleEmitter[] particles;
	private List<Transform> 		affectedTrans;
	private List<Animation> affectedAnims;
	
	private float radius;
	#endregion
	
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		skill = GetComponent<Skill>();
		skillPosition = GetComponent<SkillPosition>();
		skillTargets = GetComponent<SkillTargets>();
		affectedTargets = new List<GameObject>();
		affectedTrans = new List<Transform>();
		affectedAnims = new List<Animation>();
		radius = GetComponent<SphereCollider>().radius;
		ResetScript();
	}
	
	public void SetUserTeam(int userTeam)
	{
		team = userTeam;
		allyLayer = userTeam;
		enemyLayer = LayerMask.NameToLayer(userTeam == LayerMask.NameToLayer(BLUE_SIDE) ? RED_SIDE : BLUE_SIDE);
	}
	
	public void SetUserHero(GameObject userHero)
	{
		hero = userHero;
	}
	
	public void ActivateSkill(int indexSkill)
	{
		isUsed = true;
		graphics.gameObject.SetActive(true);
		SkillPass1();
	}
	
	public void SkillPass1()
	{
		// The cast runs once per activation, so enemies entering the area afterwards are not
		// caught.
		foreach(RaycastHit hit in Physics.SphereCastAll(myTransform.position, radius, Vector3.up, 0, 1 << enemyLayer)) SetTarget(hit.transform);
		startedEffect = true;
		// ResetScript is invoked directly by name. CancelInvoke inside it clears this call if a
		// reset happens earlier.
		Invoke("ResetScript", effectDuration);
	}
	
	private void SetTarget(Transform targ)
	{
		// The skill's effect roots the target; the vines grow on it for the effect's duration.
		if(affectedTargets.Contains(targ.gameObject)) return;
		affectedTargets.Add(targ.gameObject);
		skill.ApplyEffectBuffAgent(targ.gameObject);
		// The vine effect is spawned at the target's position and rotation and then parented to
		// it, so it follows the target until the reset destroys it.
		Transform fx = (Transform)Instantiate(affectedGraphics, targ.position, targ.rotation);
		fx.parent = targ;
		affectedTrans.Add(fx);
		affectedAnims.Add(fx.animation);
		fx.animation.Play(affectedGraphicsAnim);
	}
	
	private void ResetScript()
	{
		CancelInvoke();
		isUsed = false;
		startedEffect = false;
		// Destroying the spawned effects removes them from their parents. The lists are then
		// cleared so the next activation starts empty.
		foreach(Transform fx in affectedTrans) Destroy(fx.gameObject);
		affectedTrans.Clear();
		affectedAnims.Clear();
		affectedTargets.Clear();
		graphics.gameObject.SetActive(false);
	}
}
