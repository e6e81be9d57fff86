using UnityEngine;
using System.Collections.Generic;
using uLink;

/// <summary>
/// Claim Life skill: a staged ability that tracks the targets it affects and the effects played on
/// them.
/// </summary>
public class NetSQueenClaimLife : MonoBehaviour {
    #region Private Fields
    private GameObject hero;
    private float timeToSkill;
    private bool isUsed;
    private NetSkill skill;
    private NetSkillPosition skillPosition;
    private NetSkillTargets skillTargets;
    private bool didEffect;
    /// <summary>
    /// Separate flags so each effect and the fifth stage run only once per activation.
    /// </summary>
    private bool didEffect2;
    private bool didPass5;
    private GameObject explosion;
    private GameObject explosion2;
    /// <summary>
    /// Stage order matters. No stage 4 is listed even though a SkillPass4 method exists.
    /// </summary>
    private enum SkillPass {
        Activated,
        SkillPass2,
        SkillPass3,
        SkillPass5,
    }
    #endregion

    #region Public Fields
    public float timeToFinish;
    public float timeToEffect;
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private int skillIndex;
    private NetAttributesController heroAttributesController;
    private Transform myTransform;
    private Animation heroAnimation;
    private TrailRenderer[] trailRenderer;
    /// <summary>
    /// Public so it can be filled in the Inspector. fxIndex picks an entry from it.
    /// </summary>
    public List<Transform> FXTargets;
    private int fxIndex;
    private List<Transform> affectedTargets;
    private bool bStarted = false;
    #endregion

    #region Private Fields
    private float fSkillPassDuration;
    private SkillPass currentPass;
    private bool bActivateSound = false;
    private float timeSkillPass2 = 0f;
    #endregion
    #region Private Methods -> ProcessSkill
    private void StartMe() {
    }
    public void ActivateSkill(int indexSkill) {
    }
    #endregion
    #region Private Methods -> SkillPass
    public void SkillPass2() {
    }
    private void SkillPass3() {
    }
    private void SkillPass4() {
    }
    private void SkillPass5() {
    }
    #endregion
    #region Private Methods -> Update
    void Update() {
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// SetTarget and SetTargetClient are separate entry points, one for each side of the network.
    /// </summary>
    public void SetTarget(Transform targ) {
    }
    public void SetTargetClient(Transform targ) {
    }
    private void UpdateAlpha(float newAlpha) {
    }
    #endregion
    void ResetScript() {
    }
}
