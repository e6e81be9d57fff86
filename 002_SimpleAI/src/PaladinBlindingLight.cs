/*
 * Runs a blinding light skill. 0.2 s after activation, SkillPass1 plays the sky light animation,
 * turns on the FX renderers and trails, plays the sound, and scales the SkillTargets transform
 * from zero to one over the animation's length. When that scaling ends, SkillPass2 applies the
 * effect once. After timeToFinish[indexSkill] more seconds, everything is turned off.
 */
using UnityEngine;
using uLink;

public class PaladinBlindingLight : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    private const string SKY_LIGHT_ANIM = "blinding_sky_anima";
    private const string FROM = "from";
    private const string TO = "to";
    private const string TIME = "time";

    private const string ON_UPDATE = "onupdate";
    private const string UPDATE_SCALE = "UpdateScale";
    private const string EASY_TYPE = "easytype";
    #endregion

    #region Private Fields
    private GameObject hero;
    private bool isUsed;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    public TrailRenderer[] trails;
    private Renderer[] FX;
    #endregion

    #region Public Fields
    public float[] timeToFinish;
    private float effectTimer;
    private float timer;
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private AttributesController heroAttributesController;
    private Transform myTransform;
    private Transform FxTransform;
    private Animation heroAnimation;
    private Animation skyLight;
    private Transform blindingBall;
    // Skill Info -> END
    private bool bStarted = false;
    private float timeToSkill;
    private float timeToPass1;
    private bool didPass1;
    private float timeToPass2;
    private bool didPass2;
    private float scallingTime = 0f;
    private bool exitingSkill = false;
    #endregion
    #region Private Methods -> Process Skill
    private void StartMe() {
        skill = GetComponent<Skill>();
        hero = transform.parent.gameObject;
        skillTargets = GetComponent<SkillTargets>();
        heroAttributesController = hero.GetComponent<AttributesController>();
        skyLight = GetComponentInChildren<Animation>();
        FxTransform = skyLight.transform;
        FX = FxTransform.GetComponentsInChildren<Renderer>();
        // skillTargets is on this object, so the scaled transform is this object's own transform.
        blindingBall = skillTargets.transform;
        scallingTime = skyLight[SKY_LIGHT_ANIM].length;
        timeToPass1 = 0.2f;
        // Example: a 0.8 s sky animation puts SkillPass2 at 1.0 s.
        timeToPass2 = timeToPass1 + scallingTime;
        bStarted = true;
    }

    public void ActivateSkill(int indexSkill) {
        if (!bStarted) StartMe();
        heroAttributesController.SetCooldown(System.Array.IndexOf(heroAttributesController.skillController.skills, skill), cooldown[indexSkill]);
        // The length of the hold after SkillPass2, indexed by the level passed to ActivateSkill.
        effectTimer = timeToFinish[indexSkill];
        timer = timeToSkill = 0;
        exitingSkill = false;
        isUsed = true;
	}
    #endregion

    #region Private Methods -> SkillPass
    public void SkillPass1() {
        didPass1 = true;
        skyLight.Play(SKY_LIGHT_ANIM);
        foreach (Renderer fx in FX) fx.enabled = true;
        foreach (TrailRenderer trail in trails) trail.enabled = true;
        PlaySound();
        iTween.ValueTo(gameObject, iTween.Hash(FROM, Vector3.zero, TO, Vector3.one, TIME, scallingTime, ON_UPDATE, UPDATE_SCALE, EASY_TYPE, iTween.EaseType.easeOutQuad));
    }

    private void PlaySound() {
        audio.Play();
    }

    private void UpdateScale(Vector3 newScale) {
        blindingBall.localScale = newScale;
	}

    void Update() {
        if (!isUsed || exitingSkill) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (!didPass2 && timeToSkill >= timeToPass2) SkillPass2();
        // The hold timer starts only after SkillPass2. Example: effectTimer 3 with SkillPass2 at
        // 1.0 resets the skill at about 4.0 s.
        if (!didPass2) return;
        timer += Time.deltaTime;
        if (timer < effectTimer) return;
        // exitingSkill stays true until the next ActivateSkill, so Update returns early even
        // before ResetScript has cleared isUsed.
        exitingSkill = true;
        ResetScript();
    }

    private void SkillPass2() {
        didPass2 = true;
        skill.ApplyEffectCurrent();
    }
    #endregion

    #region Private Methods -> Animation
    private void ResetScript() {
        foreach (Renderer fx in FX) fx.enabled = false;
        foreach (TrailRenderer trail in trails) trail.enabled = false;
        isUsed = didPass1 = didPass2 = false;
    }
    #endregion
}
