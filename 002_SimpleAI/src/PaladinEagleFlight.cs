/*
 * Runs an eagle flight. StartMe builds a schedule from clip lengths, and Update fires each step as
 * the elapsed timer reaches it. At the end of eaglestart, SkillPass1 detaches this object, hides
 * the hero model and flies the hero to the target along an arc. Halfway through the flight,
 * ImpactFX shows the sword and the blinding ball. SkillPass2 runs after the flight through Invoke,
 * not through Update: it shows the model again, plays the end clips and applies the effect.
 * SkillPass3 lowers the sword and fades it out after a delay, and ResetScript restores everything
 * once the fade is done.
 */
using UnityEngine;
using uLink;
public class PaladinEagleFlight : MonoBehaviour {

    #region Private Consts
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
    #endregion

    #region Private Fields
    private GameObject hero;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    #endregion

    #region Public Fields
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private Transform heroTransform;
    /// <summary>
    /// The length of the eagle effect's start clip; it is used both as the flight time and as the
    /// arc period.
    /// </summary>
    private float flightTime;
    private float lobHeight;
    private float lobTime;
    private AttributesController heroAttributes;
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
    // Skill Info -> END
    private bool bStarted = false;
    private bool isUsed = false;
    private float timeToSkill;
    #endregion

    #region Private Fields
    private float timeToPass1;
    private bool didPass1;
    /// <summary>
    /// A time on the timeToSkill scale; each time field here has a flag that stops it from firing
    /// twice.
    /// </summary>
    private float timeToImpactFX;
    private bool didImpactFX;
    private float timeToPass2;
    private bool didPass2;
    private float timeToPass3;
    private bool didPass3;
    private float timeToReset;
    private bool didReset;
    #endregion

    #region Private Methods -> Process Skill
    private void StartMe() {
        skill = GetComponent<Skill>();
        hero = transform.parent.gameObject;
        skillPosition = GetComponent<SkillPosition>();
        heroTransform = hero.transform;
        heroAttributes = hero.GetComponent<AttributesController>();
        animator = hero.animation;
        eagleEffect = transform.Find("EagleFlight").animation;
        blindingBall = transform.Find("BlindingBall").gameObject;
        // The target is this object's own SkillPosition transform, and the object is a child of
        // the hero.
        target = skillPosition.transform;
        brightAndMagicSwordOfHeavens = transform.Find("BrightAndMagicSwordOfHeavens");
        sword = brightAndMagicSwordOfHeavens.Find("Sword");
        graphics = heroAttributes.characterModel.transform;
        lobHeight = 2;
        flightTime = eagleEffect[FX_EAGLE_START].length;
        timeToPass1 = animator[EAGLE_START].length;
        // Worked example: eaglestart 1.0, flight 2.0, eagleend 0.5, fadeOutDelay 0.3 and
        // fadeOutTime 0.7 give pass1 at 1.0, impact at 2.0, pass2 at 3.0, pass3 at 3.5 and reset
        // at 4.5.
        timeToImpactFX = timeToPass1 + flightTime / 2;
        timeToPass2 = timeToPass1 + flightTime;
        timeToPass3 = timeToPass2 + animator[EAGLE_END].length;
        // The reset waits until the delayed fade has ended, so the sword is hidden only once it is
        // transparent.
        timeToReset = timeToPass3 + fadeOutDelay + fadeOutTime;
        bStarted = true;
    }
    #endregion

    #region Private Methods -> Update
    void Update() {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (!didImpactFX && timeToSkill >= timeToImpactFX) ImpactFX();
        if (!didPass3 && timeToSkill >= timeToPass3) SkillPass3();
        // ResetScript sets didReset itself, so it runs once per activation.
        if (!didReset && timeToSkill >= timeToReset) ResetScript();
	}
    #endregion
    #region Public Methods
    public void ActivateSkill(int indexSkill) {
        if (!bStarted) StartMe();
        heroAttributes.SetCooldown(System.Array.IndexOf(heroAttributes.skillController.skills, skill), cooldown[indexSkill]);
        animator.Play(EAGLE_START);
        eagleEffect.Play(FX_EAGLE_START);
        timeToSkill = 0;
        isUsed = true;
        // The schedule times stay as StartMe computed them; only the flags and the timer restart.
        didPass1 = didImpactFX = didPass2 = didPass3 = didReset = false;
    }

    private void UpdatePosition(Vector3 newPosition) {
        lobTime += Time.deltaTime;
        // Example: with flightTime 2, the hero is 2 units higher at lobTime 1 and back at ground
        // level at 2.
        heroTransform.position = newPosition + Vector3.up * lobHeight * Mathf.Sin(Mathf.PI * Mathf.Clamp01(lobTime / flightTime));
    }
    #endregion

    #region Private Methods -> Skill Pass
    public void SkillPass1() {
        didPass1 = true;
        lobTime = 0;
        // Detaching keeps the hero's movement from dragging its own target along.
        transform.parent = null;
        graphics.gameObject.SetActive(false);
        PlaySound();
        iTween.ValueTo(gameObject, iTween.Hash(FROM, heroTransform.position, TO, target.position, TIME, flightTime, ON_UPDATE, UPDATE_POSITION, EASE_TYPE, iTween.EaseType.linear));
        // SkillPass2 is timed with Invoke, so timeToPass2 is not checked in Update.
        Invoke(SKILL_PASS_2, flightTime);
    }
    private void PlaySound() {
        audio.Play();
    }

    private void ActivateSword() {
        sword.animation.Play(ACTIVATE);
	}

    private void DeactivateSword() {
        sword.animation.Play(DEACTIVATE);
	}

	public void SkillPass2() {
        didPass2 = true;
        graphics.gameObject.SetActive(true);
        animator.Play(EAGLE_END);
        eagleEffect.Play(FX_EAGLE_END);
        skill.ApplyEffectCurrent();
    }
    private void ImpactFX() {
        didImpactFX = true;
        brightAndMagicSwordOfHeavens.gameObject.SetActive(true);
        blindingBall.SetActive(true);
        ActivateSword();
    }
    private void SkillPass3() {
        didPass3 = true;
        DeactivateSword();
        // The fade starts fadeOutDelay seconds after this call and lasts fadeOutTime.
        iTween.ValueTo(gameObject, iTween.Hash(FROM, 1f, TO, 0f, TIME, fadeOutTime, DELAY, fadeOutDelay, ON_UPDATE, "UpdateFXAlpha"));
    }
    private void UpdateFXAlpha(float newAlpha) {
        foreach (Renderer fx in brightAndMagicSwordOfHeavens.GetComponentsInChildren<Renderer>()) {
            Color color = fx.material.color;
            color.a = newAlpha;
            fx.material.color = color;
        }
    }
    #endregion

    #region Private Methods -> Animation
    void ResetScript() {
        didReset = true;
        // Alpha goes back to 1 before hiding, so the next cast starts opaque.
        UpdateFXAlpha(1);
        brightAndMagicSwordOfHeavens.gameObject.SetActive(false);
        blindingBall.SetActive(false);
        isUsed = false;
        transform.parent = heroTransform;
        transform.localPosition = Vector3.zero;
    }
    #endregion
}
