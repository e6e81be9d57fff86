/*
 * Runs a timer-driven leap. ActivateSkill plays skill2a and resets the elapsed timer. At
 * timeToEffect, SkillPass1 detaches this object, turns on the trails and has iTween carry the hero
 * from its position to the target over jumpingTime, while UpdatePosition adds a vertical arc. When
 * the tween completes, SkillPass2 plays the landing clip, shakes the camera, shows FX and applies
 * the effect. At timeToFinish, SkillPass3 hides FX, and ResetScript attaches the object back onto
 * the hero.
 */
using UnityEngine;
using uLink;

public class OrcLeap : MonoBehaviour {

    #region Private Consts
    private const string SKILL_2_A = "skill2a";
    private const string SKILL_2_C = "skill2c";
    private const string TARGET = "target";
    private const string ACTIVATE = "Activate";

    private const string ON_UPDATE = "onupdate";
    private const string ON_COMPLETE = "oncomplete";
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
    private float timeToSkill;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    private bool isFinished;
    private bool didEffect;
    #endregion

    #region Public Fields
    public GameObject FX;
    public float timeToFinish;
    public float timeToEffect;
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    private Transform heroTransform;
    public float jumpingTime;
    private float lobHeight;
    private float lobTime;
    private bool did;
    private TrailRenderer[] trails;
    // Skill Info -> START
    private Transform target;
    private AttributesController heroAttributes;
    // Skill Info -> END
    private Animation animator;
    private bool bStarted = false;
    private bool isUsed = false;
    #endregion

    #region Private Methods -> Process Skill
    /// <summary>
    /// This object is a child of the hero, and the target is this object's own SkillPosition
    /// transform.
    /// </summary>
    private void StartMe() {
        skill = GetComponent<Skill>();
        hero = transform.parent.gameObject;
        heroTransform = hero.transform;
        skillPosition = GetComponent<SkillPosition>();
        heroAttributes = hero.GetComponent<AttributesController>();
        animator = hero.animation;
        target = skillPosition.transform;
        trails = hero.GetComponentsInChildren<TrailRenderer>();
        lobHeight = 2;
        bStarted = true;
    }

    public void ActivateSkill(int indexSkill) {
        if (!bStarted) StartMe();
        // The cooldown slot is this skill's position in the hero's skills array; IndexOf gives -1
        // if it is not found there.
        heroAttributes.SetCooldown(System.Array.IndexOf(heroAttributes.skillController.skills, skill), cooldown[indexSkill]);
        animator.Play(SKILL_2_A);
        timeToSkill = 0;
        did = didEffect = isFinished = false;
        isUsed = true;
    }
    #endregion

    #region Private Methods -> SkillPass
    private void UpdatePosition(Vector3 newPosition) {
        lobTime += Time.deltaTime;
        // Example: with lobHeight 2 and jumpingTime 0.5, the offset is 2 at lobTime 0.25, since
        // sin(π/2) = 1, and 0 at 0.5. Clamp01 keeps the offset near 0 after that, so the hero
        // lands on the target.
        heroTransform.position = newPosition + Vector3.up * lobHeight * Mathf.Sin(Mathf.PI * Mathf.Clamp01(lobTime / jumpingTime));
    }

    private void ShakePosition() {
        iTween.ShakePosition(Camera.main.gameObject, Vector3.one * 0.2f, 0.3f);
    }

    public void SkillPass1() {
        did = true;
        lobTime = 0;
        // The target is this object's own transform, and the object is a child of the hero, so it
        // is detached first; otherwise moving the hero would drag the target with it.
        transform.parent = null;
        foreach (TrailRenderer trail in trails) trail.enabled = true;
        iTween.ValueTo(gameObject, iTween.Hash(FROM, heroTransform.position, TO, target.position, TIME, jumpingTime, ON_UPDATE, UPDATE_POSITION, ON_COMPLETE, SKILL_PASS_2, EASE_TYPE, iTween.EaseType.linear));
    }

    public void SkillPass2() {
        didEffect = true;
        animator.Play(SKILL_2_C);
        foreach (TrailRenderer trail in trails) trail.enabled = false;
        ShakePosition();
        FX.transform.position = heroTransform.position;
        FX.SetActive(true);
        skill.ApplyEffectCurrent();
    }

    private void SkillPass3() {
        isFinished = true;
        FX.SetActive(false);
        ResetScript();
    }
    #endregion

    #region Private Methods -> Update
    private void Update() {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!did && timeToSkill >= timeToEffect) SkillPass1();
        // didEffect is set only when the tween completes, so if timeToFinish passes before
        // landing, the finish waits until the hero lands.
        if (didEffect && !isFinished && timeToSkill >= timeToFinish) SkillPass3();
    }
    #endregion

    #region Private Methods -> Animation
    /// <summary>
    /// Attaching the object back at zero local position puts the target on the hero again for the
    /// next leap.
    /// </summary>
    private void ResetScript() {
        isUsed = false;
        transform.parent = heroTransform;
        transform.localPosition = Vector3.zero;
    }
    #endregion
}
