using UnityEngine;

public class NetPaladinSweep : MonoBehaviour
{
	private const string ACTIVATE = "Activate";

	private GameObject hero;

	private NetSkill skill;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;

	public TrailRenderer[] trails;

	private Renderer FX;

	public float[] cooldown;

	private NetAttributesController heroAttributesController;

	private Transform myTransform;

	private Animation heroAnimation;

	/// <summary>
	/// This is kept separate from the public trails array so inspector assignments are not
	/// overwritten.
	/// </summary>
	private TrailRenderer[] trailRenderer;

	private bool bStarted;

	private bool isUsed;

	private float timeToSkill;

	private float timeToPass1;

	private bool didPass1;

	private float timeToPass2;

	private bool didPass2;

	public NetPaladinSweep()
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

	private void PlaySound()
	{
	}

	private void SkillPass2()
	{
	}

	private void Update()
	{
	}

	private void ResetScript()
	{
	}
}
