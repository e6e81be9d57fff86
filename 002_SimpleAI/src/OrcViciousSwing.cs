using UnityEngine;
using uLink;

/// <summary>
/// Orc Vicious Swing: a melee swing with trail and hit effects.
/// </summary>
public class OrcViciousSwing : MonoBehaviour {

    #region Private Fields
    private GameObject hero;
    private float timeToSkill;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    private bool didEffect;
    /// <summary>
    /// trails and trailRenderer are separate fields and are filled separately.
    /// </summary>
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
    /// <summary>
    /// Separate timers and flags, so the trail and the effect each trigger once per swing.
    /// </summary>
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
    }

    public void ActivateSkill(int indexSkill) {
    }
    #endregion

    #region Private Methods -> SkillPass
    public void SkillPass1() {
    }

    public void SkillPass2() {
    }
    private void SkillPass3() {
    }

    private void SkillPass4() {
    }
    #endregion

    #region Private Methods -> Update
    void Update() {
    }
    #endregion

    #region Private Methods -> Animation
    private void ResetScript() {
    }
    #endregion
}
