using UnityEngine;

public class NetRedStormCharge : MonoBehaviour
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

    public float distance;

    private float timeToSkill;

    private float timeToPass2;

    private bool didPass2;

    private float timeToPass3;

    private bool didPass3;
    private bool isUsed;

    private Collider heroColider;

    private Renderer glowWeapon;

    private Animation glowAnimation;

    private Transform explosion;

    private bool isChasing;

    private bool didCharge;

    public NetSkillEffect[] skillEffects;

    public Transform[] chargeEffect;

    /// <summary>
    /// This saves the hero's material so it can be restored after the charge visuals.
    /// </summary>
    private Material standardMaterial;

    private bool bStarted;

    public NetRedStormCharge()
    {
    }

    private void StartMe()
    {
    }

    public void SetTarget(Transform targ)
    {
    }

    public void ActivateSkill(int indexSkill)
    {
    }

    private void SkillPass1Server()
    {
    }

    /// <summary>
    /// The charge destination arrives separately from SetTarget, so the charge can end at a point
    /// rather than at a target.
    /// </summary>
    public void SetChargePosition(Vector3 hit)
    {
    }

    public void Charged()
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

    private void Finished()
    {
    }

    private void ResetScript()
    {
    }
}
