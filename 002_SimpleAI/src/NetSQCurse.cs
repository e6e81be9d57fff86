using UnityEngine;

public class NetSQCurse : MonoBehaviour
{
	private GameObject hero;

	private float timeToSkill;

	private bool isUsed;

	private NetSkill skill;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;

	private bool didEffect1;

	private bool didEffect2;

	private bool didEffect3;

	private GameObject explosion;

	private GameObject explosion2;

	public float[] timeToFinish;

	public float timeToEffect1;

	public float timeToEffect2;

	public float[] cooldown;

	private int skillIndex;

	private bool finishLookAt;

	private NetAttributesController heroAttributesController;

	private Transform myTransform;

	private Animation heroAnimation;

	private TrailRenderer[] trailRenderer;

	public Transform FXTargets;

	private Transform target;

	private Transform cilindro;

	private Transform esfera;

	private Transform plane_cursedown1;

	private Transform plane_cursedown2;

	private GameObject sphere_curse;

	private GameObject cilindro_cursefinish1;

	private GameObject cilindro_cursefinish2;

	private bool doDamage;

	private float timeToDamage;

	private float fSkillPassDuration;

	private float fCastingDuration;

	/// <summary>
	/// This starts at Activated, value 0, which is the default for a new instance.
	/// </summary>
	private NetSQCurse.SkillPass currentPass;

	private float timeActivated;

	private float timeSkillPass1;

	private float timeSkillPass2;

	private float timeSkillPass6;

	private bool completedCurse;
	
	private bool bStarted;

	/// <summary>
	/// The order of this enum follows the order of the passes. Inserting a value shifts every later
	/// one.
	/// </summary>
	private enum SkillPass
	{
		Activated,
		SkillPass1,
		SkillPass2,
		SkillPass3,
		SkillPass4,
		SkillPass5,
		SkillPass6
	}

	public NetSQCurse()
	{
	}

	private void StartMe()
	{
	}
	
	public void ActivateSkill(int indexSkill)
	{
	}

	public void SkillPass1()
	{
	}

	public void SkillPass2()
	{
	}

	private void SkillPass3()
	{
	}

	private void UpdateAlphaSphere(float newAlpha)
	{
	}

	private void UpdateAlphaCilindro(float newAlpha)
	{
	}

	private void SkillPass4()
	{
	}

	private void SkillPass5()
	{
	}

	private void SkillPass6()
	{
	}

	private void Update()
	{
	}
	
	private void ResetScript()
	{
	}
}
