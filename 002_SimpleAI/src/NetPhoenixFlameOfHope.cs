using System.Collections.Generic;
using UnityEngine;

public class NetPhoenixFlameOfHope : MonoBehaviour
{
	private const string ACTIVATE = "Activate";

	private const string DEACTIVATE = "Deactivate";

	private const string MAIN_TEX = "_MainTex";

	/// <summary>
	/// This names the public Debuff method below. Renaming that method without changing this string
	/// breaks the call.
	/// </summary>
	private const string DEBUFF = "Debuff";

	private GameObject hero;

	private Transform heroTransform;

	private Animation heroAnimation;

	private NetAttributesController heroAttributesController;

	private Material standardTexture;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;

	private NetSkill skill;

	private int skillIndex;

	private int fxIndex;

	private Transform myTransform;

	private List<Transform> lstHeroes;

	public Animation explosion;

	public float[] cooldown;

	public float[] buffDuration;

	private Transform effect;

	public Material[] effectTexture;

	public List<Transform> FXTargets;

	public List<Transform> FX2Targets;

	public bool bStarted;

	private float timeToPass1;

	private bool didPass1;

	private float timeToPass2;

	private bool didPass2;

	private bool didDebuff;

	private bool isUsed;

	private float timeToSkill;

	private NetAttributesController affectedAtt;

	public NetPhoenixFlameOfHope()
	{
	}

	private void Update()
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

	private void SkillPass2()
	{
	}

	/// <summary>
	/// SetTarget and UnsetTarget come in pairs. Each target added must later be removed, or it
	/// stays in the list after the skill ends.
	/// </summary>
	public void SetTarget(Transform targ)
	{
	}

	public void UnsetTarget(Transform targ)
	{
	}

	/// <summary>
	/// This is the client-side counterpart of SetTarget, and it pairs with UnsetTargetClient.
	/// </summary>
	public void SetTargetClient(Transform targ)
	{
	}

	public void UnsetTargetClient(Transform targ)
	{
	}

	public void Debuff()
	{
	}

	public void DeactiveBirds()
	{
	}

	private void ResetScript()
	{
	}
}
