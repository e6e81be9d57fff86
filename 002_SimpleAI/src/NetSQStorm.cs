using UnityEngine;

public class NetSQStorm : MonoBehaviour
{
	private GameObject hero;

	private float timeToSkill;

	private bool isUsed;

	private NetSkill skill;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;

	private bool didEffect;

	private bool didEffect2;

	private bool didEffect3;

	private GameObject explosion;

	public float[] timeToFinish;

	public float[] cooldown;

	private int skillIndex;

	private NetAttributesController heroAttributesController;

	private Transform myTransform;

	private Animation heroAnimation;

	public Transform stormEffect;

	private float timeToHealth;

	/// <summary>
	/// Set by SetTarget and cleared by UnsetTarget while the hero stands inside the storm.
	/// </summary>
	private bool heroInStorm;

	private float fSkillPassDuration;

	private NetSQStorm.SkillPass currentPass;

	private float timeActivated;

	private float timeSkillPass2;

	private float timeSkillPass5;
	
	private bool bStarted;

	/// <summary>
	/// There is no SkillPass1 value, so the stage after Activated is SkillPass2.
	/// </summary>
	private enum SkillPass
	{
		Activated,
		SkillPass2,
		SkillPass3,
		SkillPass4,
		SkillPass5
	}

	public NetSQStorm()
	{
	}

	private void StartMe()
	{
	}
	
	public void ActivateSkill(int indexSkill)
	{
	}

	public void SkillPass2()
	{
	}

	private void UpdatePosition(Vector3 newPosition)
	{
	}

	private void SkillPass3()
	{
	}

	private void ToFinish()
	{
	}

	private void SkillPass4()
	{
	}

	private void SkillPass5()
	{
	}

	private void Update()
	{
	}
	
	private void ResetScript()
	{
	}

	/// <summary>
	/// This pairs with UnsetTarget. Every agent that enters must later be unset, or its effect
	/// continues after it leaves.
	/// </summary>
	public void SetTarget(Transform agent)
	{
	}

	public void UnsetTarget(Transform agent)
	{
	}
}
