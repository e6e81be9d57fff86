using System.Collections.Generic;
using UnityEngine;

public class NetPhoenixFirewall : MonoBehaviour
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

	public float[] duration;

	private int skillIndex;

	private Transform myTransform;

	private bool didIt;

	/// <summary>
	/// This holds one flag per shot. Its length must match the shots list, because DeactiveShot
	/// takes an index into it.
	/// </summary>
	private bool[] didShots;

	private bool dismissWall;

	private bool burning;

	public List<Transform> targets;

	private List<Transform> trails;

	private int shotIndex;

	public List<Transform> shots;

	public List<Transform> fireplace;

	public List<Transform> burnFloor;

	public float speed;

	public float minDistance;

	private float effectFrequency;

	private float effectFrequencyTimer;

	public bool bStarted;

	private float timeToPass1;

	private bool didPass1;

	private float timeToFinish;

	private bool didFinish;
	private bool isUsed;

	private float timeToSkill;

	private Transform shot;

	public NetPhoenixFirewall()
	{
	}

	private void StartMe()
	{
	}

	public void ActivateSkill(int indexSkill)
	{
	}

	public void DoShot()
	{
	}

	public void SkillPass1()
	{
	}

	/// <summary>
	/// The index must be within range for both the shots list and didShots.
	/// </summary>
	public void DeactiveShot(int index)
	{
	}

	public void DismissFireplace()
	{
	}

	public void FinishSkill()
	{
	}

	public void Update()
	{
	}

	public void RemoveWall()
	{
	}

	public void Finished()
	{
	}

	private void ResetScript()
	{
	}
}
