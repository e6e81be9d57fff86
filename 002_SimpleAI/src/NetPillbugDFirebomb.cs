using UnityEngine;

public class NetPillbugDFirebomb : MonoBehaviour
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

	private Transform myTransform;

	private SkillEffectManager skillEffectManager;

	private Collider heroCollider;

	private Transform ultimatePivot;

	private Renderer ballTrail;

	private Renderer yellowBall;

	private Animation arcBall;

	private bool isChasing;

	private float height;

	private float time;

	private Transform explosionSpriteSheet;

	private TrailRenderer trail;

	/// <summary>
	/// This stores the starting scale so it can be restored after the skill changes it.
	/// </summary>
	private float positionOriginalScale;

	public float explosionArea;

	private bool bStarted;

	private float timeToSkill;

	private float timeToPass1;

	private bool didPass1;

	private float timeToPass2;

	private bool didPass2;

	private bool didChase;

	/// <summary>
	/// This guards MovePillBugBack so the hero is moved back only once per cast.
	/// </summary>
	private bool movedBack;

	private bool isUsed;

	private bool didFinished;

	private Transform meshToDisable;

	public NetPillbugDFirebomb()
	{
	}

	private void StartMe()
	{
	}

	public void ActivateSkill(int indexSkill)
	{
	}

	private void SkillPass1()
	{
	}

	private void Update()
	{
	}

	public void SetTarget(Transform targ)
	{
	}

	private void MovePillBugBack()
	{
	}

	private void UpdatePosition(Vector3 newPosition)
	{
	}

	private void FinishSkill()
	{
	}

	private void UpdateAlpha(float newAlpha)
	{
	}

	private void Finished()
	{
	}

	private void ResetScript()
	{
	}
}
