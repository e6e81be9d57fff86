/*
 * Flies the hero in an arc to a chosen point and lands with a sword-and-light effect.
 * ActivateSkill plays the start clips and, on the server, sends the target position to the other
 * peers. Update then fires stages on a timeline built from clip lengths. Take-off hides the model
 * and tweens the hero linearly while UpdatePosition adds a sine lift. The impact effects appear
 * halfway through the flight. SkillPass2, scheduled with Invoke, shows the model again and applies
 * the effect on non-client peers, and SkillPass3 fades the sword out. Completion is reported once
 * the fade delay and fade time have passed.
 */
using UnityEngine;

public class NetPaladinEagleFlight : MonoBehaviour
{
    private const string EAGLE_START = "eaglestart";

    private const string EAGLE_END = "eagleend";

    private const string FX_EAGLE_START = "EagleFlight _anima";

    private const string FX_EAGLE_END = "EagleFlight _end_anima";

    private const string TARGET = "target";

    private const string ACTIVATE = "Activate";

    private const string DEACTIVATE = "Deactivate";

    private const string ON_UPDATE = "onupdate";

    private const string UPDATE_POSITION = "UpdatePosition";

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

    /// <summary>
    /// Every stage time is a sum of clip lengths and the public fade settings. Example: take-off
    /// clip 0.8 s, eagle clip 1.2 s, landing clip 0.6 s, fadeOutDelay 0.5 and fadeOutTime 1 give
    /// pass 1 at 0.8, impact at 1.4, pass 2 at 2.0, pass 3 at 2.6 and reset at 4.1.
    /// </summary>
    private void StartMe()
    {
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        skillPosition = GetComponent<NetSkillPosition>();
        heroTransform = hero.transform;
        heroAttributes = hero.GetComponent<NetAttributesController>();
        animator = hero.animation;
        eagleEffect = transform.Find("EagleFlight").animation;
        blindingBall = transform.Find("BlindingBall").gameObject;
        target = skillPosition.transform;
        brightAndMagicSwordOfHeavens = transform.Find("BrightAndMagicSwordOfHeavens");
        sword = brightAndMagicSwordOfHeavens.Find("Sword");
        graphics = heroAttributes.characterModel.transform;
        lobHeight = 2;
        // The flight lasts as long as the eagle effect clip, so the hero arrives when the effect
        // animation ends.
        flightTime = eagleEffect[FX_EAGLE_START].length;
        timeToPass1 = animator[EAGLE_START].length;
        // The impact effects appear at the midpoint of the flight, which is also the top of the
        // sine arc.
        timeToImpactFX = timeToPass1 + flightTime / 2;
        timeToPass2 = timeToPass1 + flightTime;
        timeToPass3 = timeToPass2 + animator[EAGLE_END].length;
        timeToReset = timeToPass3 + fadeOutDelay + fadeOutTime;
        bStarted = true;
    }

    private void Update()
    {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (!didImpactFX && timeToSkill >= timeToImpactFX) ImpactFX();
        // Pass 2 is not polled here. It comes from the Invoke started in SkillPass1, flightTime
        // after take-off.
        if (!didPass3 && timeToSkill >= timeToPass3) SkillPass3();
        // SetFinishedSkill is called on every frame past timeToReset until didReset is set, and
        // only ResetScript sets it.
        if (!didReset && timeToSkill >= timeToReset) skill.SetFinishedSkill();
    }

    public void ActivateSkill(int indexSkill)
    {
        if (!bStarted) StartMe();
        heroAttributes.SetCooldown(skill.indexSkill, cooldown[indexSkill]);
        animator.Play(EAGLE_START);
        eagleEffect.Play(FX_EAGLE_START);
        // The server pushes its target position to the other peers through the "SetTarget" RPC so
        // that every peer flies toward the same point.
        if (uLink.Network.isServer) SyncProxys();
        timeToSkill = 0;
        isUsed = true;
        // All stage flags are cleared so the timeline replays from take-off on every activation.
        didPass1 = didImpactFX = didPass2 = didPass3 = didReset = false;
    }

    private void UpdatePosition(Vector3 newPosition)
    {
        lobTime += Time.deltaTime;
        // The hero's position is the linearly tweened ground point plus an upward offset of
        // lobHeight times sin(pi·t), where t is lobTime over flightTime clamped to 0..1. Example:
        // at half the flight the offset is the full 2 units, and at the start and end it is zero.
        // lobTime uses its own deltaTime sum, separate from iTween's clock.
        heroTransform.position = newPosition + Vector3.up * lobHeight * Mathf.Sin(Mathf.PI * Mathf.Clamp01(lobTime / flightTime));
    }

    public void SkillPass1()
    {
        didPass1 = true;
        // lobTime is restarted so the arc begins at ground level for this flight.
        lobTime = 0;
        graphics.gameObject.SetActive(false);
        PlaySound();
        // The start point is taken from where the hero stands now. The end point is the
        // skill-position transform, which proxies may have moved through SetTargetOnProxy.
        iTween.ValueTo(gameObject, iTween.Hash(FROM, heroTransform.position, TO, target.position, TIME, flightTime, ON_UPDATE, UPDATE_POSITION, EASE_TYPE, iTween.EaseType.linear));
        // Invoke uses the method name, so renaming SkillPass2 would silently stop the landing
        // stage.
        Invoke(SKILL_PASS_2, flightTime);
    }

    public void SetTargetOnProxy(Vector3 proxyTargetPosition)
    {
        // Moves the shared target transform, so a later SkillPass1 on this peer tweens toward the
        // received position.
        target.position = proxyTargetPosition;
    }

    private void SyncProxys()
    {
        uLink.NetworkView.Get(this).RPC("SetTarget", uLink.RPCMode.Others, target.position);
    }

    private void PlaySound()
    {
        audio.Play();
    }

    private void ActivateSword()
    {
        sword.animation.Play(ACTIVATE);
    }

    private void DeactivateSword()
    {
        sword.animation.Play(DEACTIVATE);
    }

    public void SkillPass2()
    {
        didPass2 = true;
        graphics.gameObject.SetActive(true);
        animator.Play(EAGLE_END);
        eagleEffect.Play(FX_EAGLE_END);
        if (!uLink.Network.isClient) skill.ApplyEffectCurrent();
    }

    private void ImpactFX()
    {
        didImpactFX = true;
        brightAndMagicSwordOfHeavens.gameObject.SetActive(true);
        blindingBall.SetActive(true);
        ActivateSword();
    }

    private void SkillPass3()
    {
        didPass3 = true;
        DeactivateSword();
        // After fadeOutDelay, UpdateFXAlpha receives values from 1 down to 0 over fadeOutTime.
        iTween.ValueTo(gameObject, iTween.Hash(FROM, 1f, TO, 0f, TIME, fadeOutTime, DELAY, fadeOutDelay, ON_UPDATE, "UpdateFXAlpha"));
    }

    private void UpdateFXAlpha(float newAlpha)
    {
        // Only renderers on active objects are found here. Each one's material instance has its
        // alpha set and its RGB kept.
        foreach (Renderer fx in brightAndMagicSwordOfHeavens.GetComponentsInChildren<Renderer>())
        {
            Color color = fx.material.color;
            color.a = newAlpha;
            fx.material.color = color;
        }
    }

    private void ResetScript()
    {
        didReset = true;
        // Alpha is put back to opaque while the group is hidden, so the next ImpactFX shows it at
        // full strength.
        UpdateFXAlpha(1);
        brightAndMagicSwordOfHeavens.gameObject.SetActive(false);
        blindingBall.SetActive(false);
        isUsed = false;
    }
}
