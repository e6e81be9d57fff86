/*
 * Runs a sweep on a fixed timeline: at 0.1 s the trails, this object's renderer and the sound
 * start, and at 0.4 s the effect is applied to the current targets and the skill resets.
 */
using UnityEngine;
using uLink;

public class PaladinSweep : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    #endregion

    #region Private Fields
    private GameObject hero;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    public TrailRenderer[] trails;
    private Renderer FX;
    #endregion
    #region Public Fields
    public float[] cooldown;
    #endregion
    #region Private Fields -> Self
    // Skill Info -> START
    private AttributesController heroAttributesController;
    private Transform myTransform;
    private Animation heroAnimation;
    // Skill Info -> END
    private bool bStarted = false;
    private bool isUsed = false;
    private float timeToSkill;
    private float timeToPass1;
    private bool didPass1;
    private float timeToPass2;
    private bool didPass2;
    #endregion
    #region Private Methods -> Process Skill
    private void StartMe() {
        skill = GetComponent<Skill>();
        hero = transform.parent.gameObject;
        heroAttributesController = hero.GetComponent<AttributesController>();
        // The renderer on this object is the sweep's visual.
        FX = renderer;
        timeToPass1 = 0.1f;
        timeToPass2 = 0.4f;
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
        didPass1 = true;
        foreach (TrailRenderer trail in trails) trail.enabled = true;
        FX.enabled = true;
        PlaySound();
    }

    private void PlaySound() {
        audio.Play();
    }
    private void SkillPass2() {
        didPass2 = true;
        skill.ApplyEffectCurrent();
        ResetScript();
    }
    #endregion

    #region Private Methods -> Update
    void Update() {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        // A single long frame past 0.4 s runs both passes, and SkillPass2's reset turns the
        // visuals off in that same frame.
        if (!didPass2 && timeToSkill >= timeToPass2) SkillPass2();
    }
    #endregion

    #region Private Methods -> Animation
    /// <summary>
    /// Turns off everything SkillPass1 turned on and clears the flags, so the next activation
    /// replays both passes.
    /// </summary>
    private void ResetScript() {
        foreach (TrailRenderer trail in trails) trail.enabled = false;
        FX.enabled = false;
        isUsed = didPass1 = didPass2 = false;
    }
    #endregion
}
