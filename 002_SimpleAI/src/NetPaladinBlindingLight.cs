using UnityEngine;

public class NetPaladinBlindingLight : MonoBehaviour
{
    /// <summary>
    /// Unity calls methods by name from this string, so it must match the receiving method exactly,
    /// including case.
    /// </summary>
    private const string ACTIVATE = "Activate";

    /// <summary>
    /// This must match an animation clip name exactly. A mismatch fails silently at runtime, not at
    /// compile time.
    /// </summary>
    private const string SKY_LIGHT_ANIM = "blinding_sky_anima";

    private const string FROM = "from";

    private const string TO = "to";

    private const string TIME = "time";

    private const string ON_UPDATE = "onupdate";

    /// <summary>
    /// This names the UpdateScale method below. Renaming that method without changing this string
    /// breaks the callback.
    /// </summary>
    private const string UPDATE_SCALE = "UpdateScale";

    private const string EASY_TYPE = "easytype";

    private GameObject hero;

    private bool isUsed;

    private NetSkill skill;

    private NetSkillPosition skillPosition;

    private NetSkillTargets skillTargets;

    public TrailRenderer[] trails;

    private Renderer[] FX;

    public float[] timeToFinish;

    private float effectTimer;

    private float timer;

    public float[] cooldown;

    private NetAttributesController heroAttributesController;

    private Transform myTransform;

    private Transform FxTransform;

    private Animation heroAnimation;

    private Animation skyLight;

    private Transform blindingBall;

    /// <summary>
    /// Each timeToPassN field is paired with a didPassN flag. Check the flag before the timer so
    /// that each pass fires only once.
    /// </summary>
    private bool bStarted;

    private float timeToSkill;

    private float timeToPass1;

    private bool didPass1;

    private float timeToPass2;

    private bool didPass2;

    private float scallingTime;

    private bool exitingSkill;

    public NetPaladinBlindingLight()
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

    /// <summary>
    /// The parameter type must stay Vector3 so it matches the value sent to the method named by
    /// UPDATE_SCALE.
    /// </summary>
    private void UpdateScale(Vector3 newScale)
    {
    }

    private void Update()
    {
    }

    private void SkillPass2()
    {
    }

    private void ResetScript()
    {
    }
}
