/*
 * Runs a regeneration skill on two countdowns. timeToSkill starts at timeToFinish[indexSkill] and
 * counts down to the end. effectFrequencyTimer starts at timeToEffect, and each time it reaches
 * zero SkillPass2 applies the effect and adds effectFrequency to it. FX stays on from activation
 * until the end.
 */
using UnityEngine;
using uLink;

public class OrcRegeneration : MonoBehaviour {

    #region Private Consts
    private const string RAGE = "rage";
    private const string ACTIVATE = "Activate";
    #endregion

    #region Private Fields
    private GameObject hero;
    private float timeToSkill;
    private bool isUsed;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    private bool isFinished;
    #endregion

    #region Public Fields
    public GameObject FX;
    public float[] timeToFinish;
    public float timeToEffect;
    public float effectFrequency;
    private float effectFrequencyTimer;
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private AttributesController heroAttributes;
    // Skill Info -> END
    private Animation animator;
    private bool bStarted = false;
    #endregion


    #region Private Methods -> Process Skill
    private void StartMe() {
        skill = GetComponent<Skill>();
        hero = transform.parent.gameObject;
        heroAttributes = hero.GetComponent<AttributesController>();
        animator = hero.animation;
        bStarted = true;
    }

    public void ActivateSkill(int indexSkill) {
        if (!bStarted) StartMe();
        heroAttributes.SetCooldown(System.Array.IndexOf(heroAttributes.skillController.skills, skill), cooldown[indexSkill]);
        animator.Play(RAGE);
        // timeToSkill counts down here, unlike the elapsed-time counters in the other Orc skills.
        timeToSkill = timeToFinish[indexSkill];
        effectFrequencyTimer = timeToEffect;
        isFinished = false;
        isUsed = true;
        SkillPass1();
    }
    #endregion

    #region Private Methods -> SkillPass
    public void SkillPass1() {
        FX.SetActive(true);
    }

    public void SkillPass2() {
        // Adding the interval instead of resetting keeps the ticks on schedule despite frame
        // overshoot. Example: timeToEffect 0.5, effectFrequency 1 and timeToFinish 3.2 give ticks
        // near 0.5, 1.5 and 2.5, then the end at 3.2.
        effectFrequencyTimer += effectFrequency;
        skill.ApplyEffectCurrent();
    }

    private void SkillPass3() {
        isFinished = true;
        FX.SetActive(false);
        ResetScript();
    }
    #endregion

    #region Private Methods -> Update
    void Update() {
        if (!isUsed) return;
        timeToSkill -= Time.deltaTime;
        effectFrequencyTimer -= Time.deltaTime;
        // The tick is checked before the end, so a tick due in the same frame as the end still
        // applies.
        if (effectFrequencyTimer <= 0) SkillPass2();
        if (!isFinished && timeToSkill <= 0) SkillPass3();
    }
    #endregion

    #region Private Methods -> Animation
    private void ResetScript() {
        isUsed = false;
    }
    #endregion
}
