using UnityEngine;

public class NetPhoenixRebirth : MonoBehaviour
{
	private const string ACTIVATE = "Activate";

	private const string DEACTIVATE = "Deactivate";

	private const string DEBUFF = "Debuff";

	private GameObject hero;

	private Transform heroTransform;

	private Animation heroAnimation;

	private NetAttributesController heroAttributesController;

	public float[] cooldown;

	private Material standardMaterial;

	public float buffDuration;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;

	private bool didIt;

	private NetSkill skill;

	private int skillIndex;

	private Transform myTransform;

	private Transform yellowPhoenix;

	/// <summary>
	/// This decides which stage of the rebirth is showing. Clear it in ResetScript so a later cast
	/// does not start in the egg state.
	/// </summary>
	private bool isEgg;

	private Transform effect;

	public Material[] effectMaterial;

	private Animation fireUp;

	private Animation explosion1;

	private Animation explosion2;

	private Animation explosion3;

	private Transform rebirthFireBall;

	private Animation rebirthEggHit;

	private GameObject rebirthEgg;

	private float timerCounter;

	private SkillEffectManager effectManager;

	private float effectFrequency;

	private float effectFrequencyTimer;

	private bool bStarted;
	private bool isUsed;

	private float timeToSkill;

	private float timeToPass1;

	private bool didPass1;

	/// <summary>
	/// There is no timer for pass 2. Passes 5 and 6 are public methods called directly, not driven
	/// by timers.
	/// </summary>
	private float timeToPass3;

	private bool didPass3;

	private float timeToPass4;

	private bool didPass4;

	public NetPhoenixRebirth()
	{
	}

	private void StartMe()
	{
	}

	public void ActivateSkill(int indexSkill)
	{
	}

	private void Update()
	{
	}

	public void SkillPass1()
	{
	}

	public void SkillPass3()
	{
	}

	public void SkillPass4()
	{
	}

	public void SkillPass5()
	{
	}

	public void SkillPass6()
	{
	}

	private void Finished()
	{
	}

	private void DisableHit()
	{
	}

	private void ResetScript()
	{
	}
}
