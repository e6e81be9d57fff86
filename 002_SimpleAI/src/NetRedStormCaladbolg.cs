using UnityEngine;

public class NetRedStormCaladbolg : MonoBehaviour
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

    private int skillIndex;

    private Transform myTransform;

    private float timeToSkill;

    private float timeToPass1;

    private bool didPass1;

    private float timeToPass2;

    private bool didPass2;

    private float timeToPass3;

    private bool didPass3;

    private bool isUsed;

    /// <summary>
    /// This stores the hero's speed before the skill changes it, so the speed can be restored when
    /// the skill finishes.
    /// </summary>
    private float originalSpeed;

    private bool isMoving;

    private float updateTimer;

    public float[] scaleFactor;

    public float[] speedFactor;

    public float[] minSpeed;

    /// <summary>
    /// This is the interval between periodic updates. updateTimer counts up to it.
    /// </summary>
    public float updateTick;

    /// <summary>
    /// The per-level arrays (scaleFactor, speedFactor, minSpeed, damageMultiplier, constDamage)
    /// must all have the same length as cooldown.
    /// </summary>
    public float[] damageMultiplier;

    public float[] constDamage;

    private TrailRenderer trail;

    private GameObject glowWeapon;

    public NetSkillEffect damageEffect;

    public Transform wave;

    private bool bStarted;

    public NetRedStormCaladbolg()
    {
    }

    private void Start()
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

    private void SkillPass2()
    {
    }

    private void UpdateAlpha(float newAlpha)
    {
    }

    private void Update()
    {
    }

    private void SetTarget(Transform target)
    {
    }

    private void Finished()
    {
    }
	
	private void ResetScript()
	{
	}
}
