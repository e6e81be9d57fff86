/*
 * Plays a timed light-burst skill and reports to the NetSkill when it is over. ActivateSkill sets
 * the hero's cooldown and restarts the clocks, and Update then walks a fixed timeline. At 0.2 s
 * the light renderers and trails turn on, the sound plays and the ball scale is tweened from zero
 * to one over the sky clip's length. When that growth ends, the effect is applied on non-client
 * peers. A second timer then waits timeToFinish for the level before completion is reported.
 * Component lookups happen lazily on the first activation.
 */
using UnityEngine;

public class NetPaladinBlindingLight : MonoBehaviour
{
    private const string ACTIVATE = "Activate";

    private const string SKY_LIGHT_ANIM = "blinding_sky_anima";

    private const string FROM = "from";

    private const string TO = "to";

    private const string TIME = "time";

    private const string ON_UPDATE = "onupdate";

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

    /// <summary>
    /// The growth phase lasts as long as the sky-light clip, so pass 2 fires when the ball reaches
    /// full size. Example: with a 1.5 s clip, pass 1 fires at 0.2 s and pass 2 at 1.7 s.
    /// </summary>
    private void StartMe()
    {
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        skillTargets = GetComponent<NetSkillTargets>();
        heroAttributesController = hero.GetComponent<NetAttributesController>();
        skyLight = GetComponentInChildren<Animation>();
        FxTransform = skyLight.transform;
        FX = FxTransform.GetComponentsInChildren<Renderer>();
        blindingBall = skillTargets.transform;
        scallingTime = skyLight[SKY_LIGHT_ANIM].length;
        timeToPass1 = 0.2f;
        timeToPass2 = timeToPass1 + scallingTime;
        bStarted = true;
    }

    public void ActivateSkill(int indexSkill)
    {
        if (!bStarted) StartMe();
        // indexSkill picks the per-level cooldown and finish time, while skill.indexSkill picks
        // which of the hero's cooldown slots is set.
        heroAttributesController.SetCooldown(skill.indexSkill, cooldown[indexSkill]);
        effectTimer = timeToFinish[indexSkill];
        // timeToSkill drives the two passes, and timer only starts counting once pass 2 has run.
        timer = timeToSkill = 0;
        exitingSkill = false;
        isUsed = true;
    }

    public void SkillPass1()
    {
        didPass1 = true;
        skyLight.Play(SKY_LIGHT_ANIM);
        foreach (Renderer fx in FX) fx.enabled = true;
        foreach (TrailRenderer trail in trails) trail.enabled = true;
        PlaySound();
        // iTween calls UpdateScale on this GameObject each frame with a Vector3 going from zero to
        // one, eased out, over scallingTime.
        iTween.ValueTo(gameObject, iTween.Hash(FROM, Vector3.zero, TO, Vector3.one, TIME, scallingTime, ON_UPDATE, UPDATE_SCALE, EASY_TYPE, iTween.EaseType.easeOutQuad));
    }

    private void PlaySound()
    {
        audio.Play();
    }

    private void UpdateScale(Vector3 newScale)
    {
        blindingBall.localScale = newScale;
    }

    private void Update()
    {
        // Once exitingSkill is set, the per-frame work stops, so SetFinishedSkill is not repeated
        // for this activation.
        if (!isUsed || exitingSkill) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (!didPass2 && timeToSkill >= timeToPass2) SkillPass2();
        // The finish countdown starts only after pass 2, so the whole skill takes 0.2 s plus the
        // clip length plus timeToFinish[level].
        if (!didPass2) return;
        timer += Time.deltaTime;
        if (timer < effectTimer) return;
        exitingSkill = true;
        skill.SetFinishedSkill();
    }

    private void SkillPass2()
    {
        didPass2 = true;
        // Gameplay effects are applied only on peers that are not clients. Clients only show the
        // visuals.
        if (!uLink.Network.isClient) skill.ApplyEffectCurrent();
    }

    private void ResetScript()
    {
        // Hides every effect and clears the pass flags so the next activation replays both passes
        // from the start.
        foreach (Renderer fx in FX) fx.enabled = false;
        foreach (TrailRenderer trail in trails) trail.enabled = false;
        isUsed = didPass1 = didPass2 = false;
    }
}
