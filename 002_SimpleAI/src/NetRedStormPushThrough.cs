using UnityEngine;

public class NetRedStormPushThrough : MonoBehaviour
{
	private const string ACTIVATE = "Activate";

	private const string DEACTIVATE = "Deactivate";

	private GameObject hero;

	private Animation heroAnimation;

	private NetAttributesController heroAttributesController;

	private NetSkill skill;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;

	public float[] cooldown;

	public float[] duration;

	private int skillIndex;

	private float timeToSkill;

	private float timeToPass1;

	private bool didPass1;
	
	private float timeToPass2;

	private bool didPass2;
	
	private Renderer[] effects;

	private Transform sparkle;

	private bool bStarted;
	
	private bool isUsed;

	public NetRedStormPushThrough()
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

	private void SkillPass1()
	{
	}

	private void PlaySound()
	{
	}

	private void UpdateAlpha(float newAlpha)
	{
	}

	private void FinishedSkill()
	{
	}

	private void Finished()
	{
	}
	
	private void ResetScript()
	{
	}
}
