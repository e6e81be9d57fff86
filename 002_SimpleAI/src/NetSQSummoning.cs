using UnityEngine;
using uLink;

/// <summary>
/// Summoning skill for a networked hero. It steps through the SkillPass stages below, with trail
/// and alpha effects along the way.
/// </summary>
public class NetSQSummoning : MonoBehaviour {

    #region Private Fields
    private GameObject hero;
    private float timeToSkill;
    private bool isUsed;
    private NetSkill skill;
    private NetSkillPosition skillPosition;
    private NetSkillTargets skillTargets;
    private GameObject explosion;
    /// <summary>
    /// Stages run in declaration order. Keep currentPass checks in step with this order if entries
    /// are added or moved.
    /// </summary>
    private enum SkillPass {
        Activated,
        SkillPass2,
        Final,
    }
    #endregion

    #region Public Fields
    /// <summary>
    /// Set in the Inspector. Private fields are not serialized, so this must stay public to keep
    /// its values.
    /// </summary>
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private int skillIndex;
    private NetAttributesController heroNetAttributesController;
    private Animation heroAnimation;
    private GameObject myOpponent;
    private Transform skillTarget;
    private bool bStarted = false;
    // Skill Info -> END
    #endregion

    #region Public Fields -> Self
    public GameObject enemyEffectPivot;
    public GameObject enemyEffect;
    public TrailRenderer trails;

    #endregion

    #region Private Fields
    private float fSkillPassDuration;
    private float fCastingDuration;
    private SkillPass currentPass;
    /// <summary>
    /// Time stamps for each stage. They start at 0 and must be set again for each activation.
    /// </summary>
    private float timeSkillPass2 = 0f;
    private float timeFinal = 0f;
    private float timeStartTrail = 0f;
    private float timeFinishTrail = 0f;
    private float timeToFinish = 0f;
    /// <summary>
    /// These flags make each trail step fire only once per activation.
    /// </summary>
    private bool bStartedTrails = false;
    private bool bFinishedTrails = false;
    private bool bFinished = false;
    #endregion
    #region Private Methods -> ProcessSkill
    private void StartMe() {
    }
    public void StartTrail() {
    }
    public void FinishTrail() {
    }
    #endregion

    #region Public Methods
    public void ActivateSkill(int indexSkill) {
    }
    #endregion
    #region Private Methods -> SkillPass
    private void UpdateAlpha(float newAlpha) {
    }
    /// <summary>
    /// Public so it can be called from outside, for example by the network wrapper. Renaming it
    /// breaks those callers.
    /// </summary>
    public void SkillPass2() {
    }
    /// <summary>
    /// Receives positions relayed through NetSummoningWrapper, so its parameters must match
    /// SetProxyTarget.
    /// </summary>
    public void SetTargetOnProxy(Vector3 proxyOpponentPosition, Vector3 targetPosition) {
    }
    private void Final() {
    }
    private void UpdatePosition(Vector3 newPosition) {
    }
    #endregion
    #region Private Methods -> Stun
    private void StunEffect(NetAttributesController agent) {

    }
    private void ToFinish() {
    }
    #endregion


    /// <summary>
    /// Unity calls this by name every frame. Renaming it stops the skill from advancing.
    /// </summary>
    void Update() {
    }
    #region Private Methods -> Animation
    private void ResetScript() {
    }
    #endregion
}
