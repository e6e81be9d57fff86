using UnityEngine;

public class NetPaladinEagleFlight : MonoBehaviour
{
    private const string EAGLE_START = "eaglestart";

    private const string EAGLE_END = "eagleend";

    /// <summary>
    /// The space before the underscore is part of the clip name and must be kept.
    /// </summary>
    private const string FX_EAGLE_START = "EagleFlight _anima";

    /// <summary>
    /// The space before the underscore is part of the clip name and must be kept.
    /// </summary>
    private const string FX_EAGLE_END = "EagleFlight _end_anima";

    private const string TARGET = "target";

    private const string ACTIVATE = "Activate";

    private const string DEACTIVATE = "Deactivate";

    private const string ON_UPDATE = "onupdate";

    /// <summary>
    /// This names the UpdatePosition method below. Renaming that method without changing this
    /// string breaks the callback.
    /// </summary>
    private const string UPDATE_POSITION = "UpdatePosition";

    /// <summary>
    /// This names the public SkillPass2 method. Renaming that method without changing this string
    /// breaks the call.
    /// </summary>
    private const string SKILL_PASS_2 = "SkillPass2";

    private const string TIME = "time";

    private const string DELAY = "delay";

    private const string EASE_TYPE = "easeType";

    private const string FROM = "from";

    private const string TO = "to";

    private GameObject hero;

    private NetSkill skill;

    private NetSkillPosition skillPosition;

    private NetSkillTargets skillTargets;

    public float[] cooldown;

    private Transform heroTransform;

    private float flightTime;

    private float lobHeight;

    private float lobTime;

    private NetAttributesController heroAttributes;

    private Animation animator;

    private Animation eagleEffect;

    private GameObject blindingBall;

    private Transform target;

    private Transform brightAndMagicSwordOfHeavens;

    private Transform sword;

    private Transform cometa;

    private Transform explosion;

    private Transform fire;

    private Transform graphics;

    public float fadeOutDelay;

    public float fadeOutTime;

    private bool bStarted;

    private bool isUsed;

    private float timeToSkill;

    private float timeToPass1;

    private bool didPass1;

    /// <summary>
    /// The impact effect has its own timer and flag, separate from the numbered passes, so it can
    /// fire between pass 1 and pass 2.
    /// </summary>
    private float timeToImpactFX;

    private bool didImpactFX;

    private float timeToPass2;

    private bool didPass2;

    private float timeToPass3;

    private bool didPass3;

    private float timeToReset;

    private bool didReset;

    public NetPaladinEagleFlight()
    {
    }

    private void StartMe()
    {
    }

    private void Update()
    {
    }

    public void ActivateSkill(int indexSkill)
    {
    }

    /// <summary>
    /// The parameter type must stay Vector3 so it matches the value sent to the method named by
    /// UPDATE_POSITION.
    /// </summary>
    private void UpdatePosition(Vector3 newPosition)
    {
    }

    public void SkillPass1()
    {
    }

    public void SetTargetOnProxy(Vector3 proxyTargetPosition)
    {
    }

    private void SyncProxys()
    {
    }

    private void PlaySound()
    {
    }

    private void ActivateSword()
    {
    }

    private void DeactivateSword()
    {
    }

    public void SkillPass2()
    {
    }

    private void ImpactFX()
    {
    }

    private void SkillPass3()
    {
    }

    /// <summary>
    /// The parameter type must stay float so it matches the value sent to this fade callback.
    /// </summary>
    private void UpdateFXAlpha(float newAlpha)
    {
    }

    private void ResetScript()
    {
    }
}
