/*
 * Runs a timed swing from one elapsed timer. At half of timeToEffect the trails on the hero and on
 * this object's children turn on. At timeToEffect the effect is applied and the explosion appears.
 * At timeToFinish everything is hidden and the flags are cleared.
 */
using UnityEngine;
using uLink;

public class OrcViciousSwing : MonoBehaviour {

    #region Private Fields
    private GameObject hero;
    private float timeToSkill;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    private bool didEffect;
    private TrailRenderer[] trails;
    private GameObject explosion;
    #endregion

    #region Public Fields
    public float timeToFinish;
    public float timeToEffect;
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private AttributesController heroAttributesController;
    private Transform myTransform;
    private Animation heroAnimation;
    private TrailRenderer[] trailRenderer;
    private float timeToTrail;
    private bool didTrail;
    private float timeToFX;
    private bool didFX;
    private bool isUsed = false;
    // Skill Info -> END
    private bool bStarted = false;
    #endregion

    #region Private Methods -> Process Skill
    private void StartMe() {
        skill = GetComponent<Skill>();
        hero = transform.parent.gameObject;
        heroAttributesController = hero.GetComponent<AttributesController>();
        trails = hero.GetComponentsInChildren<TrailRenderer>();
        trailRenderer = GetComponentsInChildren<TrailRenderer>();
        explosion = transform.Find("Explosion").gameObject;
        // Computed once in StartMe, so later changes to timeToEffect do not move the trail time;
        // example: timeToEffect 0.6 puts the trails at 0.3.
        timeToTrail = timeToEffect / 2;
        // Equal to timeToEffect, so SkillPass2 and SkillPass3 come on the same frame, with the
        // effect applied first.
        timeToFX = timeToEffect;
        bStarted = true;
    }

    public void ActivateSkill(int indexSkill) {
        if (!bStarted) StartMe();
        heroAttributesController.SetCooldown(System.Array.IndexOf(heroAttributesController.skillController.skills, skill), cooldown[indexSkill]);
        timeToSkill = 0;
        isUsed = true;
    }
    #endregion

    #region Private Methods -> SkillPass
    public void SkillPass1() {
        didTrail = true;
        foreach (TrailRenderer trail in trails) trail.enabled = true;
        foreach (TrailRenderer trail in trailRenderer) trail.enabled = true;
    }

    public void SkillPass2() {
        didEffect = true;
        skill.ApplyEffectCurrent();
    }
    private void SkillPass3() {
        didFX = true;
        explosion.SetActive(true);
    }

    private void SkillPass4() {
        foreach (TrailRenderer trail in trails) trail.enabled = false;
        foreach (TrailRenderer trail in trailRenderer) trail.enabled = false;
        explosion.SetActive(false);
        ResetScript();
    }
    #endregion

    #region Private Methods -> Update
    void Update() {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didTrail && timeToSkill >= timeToTrail) SkillPass1();
        if (!didEffect && timeToSkill >= timeToEffect) SkillPass2();
        if (!didFX && timeToSkill >= timeToFX) SkillPass3();
        // This check has no flag; SkillPass4 calls ResetScript, which sets isUsed to false and so
        // stops Update.
        if (timeToSkill >= timeToFinish) SkillPass4();
    }
    #endregion

    #region Private Methods -> Animation
    /// <summary>
    /// Clearing the pass flags lets the next activation replay every pass.
    /// </summary>
    private void ResetScript() {
        isUsed = didTrail = didEffect = didFX = false;
    }
    #endregion
}
