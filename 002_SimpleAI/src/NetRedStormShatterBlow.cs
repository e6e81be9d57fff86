using UnityEngine;

public class NetRedStormShatterBlow : MonoBehaviour
{
	private const string ACTIVATE = "Activate";
	
	private const string DEACTIVATE = "Deactivate";

	private GameObject hero;

	private Animation heroAnimation;
	
	private Transform heroTransform;
	
	private NetAttributesController heroAttributesController;

	private NetSkill skill;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;
	
	public float[] cooldown;

	private int skillIndex;

	private float timeToSkill;

	/// <summary>
	/// Sound has its own timer, separate from the passes, so the sound can be timed independently
	/// of the visual steps.
	/// </summary>
	private float timeToSound;

	private bool didSound;

	private float timeToPass1;

	private bool didPass1;

	private float timeToPass2;

	private bool didPass2;
	
	private bool isUsed;
	
    private Renderer glowWeapon;
	
    private Animation glowAnimation;
	
	private Transform heroGraphics;
	
	private Transform ultimateObject;
	
	private Transform explosion;
	
	private Renderer crack;
	
	private Animation crackAnimation;
	
	private Renderer[] rocks;
	
	private Animation[] rocksAnimation;
	
	private Transform dust;
	
	public NetSkillEffect selfEffect;
	
	/// <summary>
	/// This stores the value applied by selfEffect so the same amount can be removed afterwards.
	/// </summary>
	private float selfeffetValue;

	private bool bStarted;
	
	public NetRedStormShatterBlow()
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

	private void PlaySound()
	{
	}

	private void SkillPass1()
	{
	}

	private void CrackFloor()
	{
	}

	private void UpdateAlpha(float newAlpha)
	{
	}

	private void RemoveRocks()
	{
	}

	private void Finished()
	{
	}

	private void ResetScript()
	{
	}
}
