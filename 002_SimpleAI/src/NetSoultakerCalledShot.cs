using UnityEngine;
using uLink;

/// <summary>
/// Called Shot: a projectile skill with a hit effect and a paralyze effect.
/// </summary>
public class NetSoultakerCalledShot : MonoBehaviour {

    #region Private Consts
    /// <summary>
    /// Message names sent to effect objects. They must match the receiving method names exactly.
    /// </summary>
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";
    #endregion

    #region Private Fields
    private GameObject hero;
    private Animation heroAnimation;
    private Transform heroTransform;
    private NetSkill skill;
    private NetSkillPosition skillPosition;
    private NetSkillTargets skillTargets;
    /// <summary>
    /// Activated comes before SkillPass1 to SkillPass3, and the timers below follow this order.
    /// </summary>
    private enum SkillPass {
        Activated,
        SkillPass1,
        SkillPass2,
        SkillPass3
    }
    #endregion

    #region Public Fields
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private int skillIndex;
    private Transform myTransform;
    private Transform target;
    // Skill Info -> END
    #endregion

    #region Public Fields -> Self
    public Transform shot;
    public bool didShot;
    public float minDistance;
    /// <summary>
    /// Set in the Inspector as an array, so it needs as many entries as the values it is indexed
    /// by.
    /// </summary>
    public float[] effectDuration;
    public Transform hitEffect;
    public Transform paralyzeEffect;
    public Transform attackPivot;
    /// <summary>
    /// Kept separate from didShot, so firing and dealing damage are tracked apart.
    /// </summary>
    private bool doingDamage;
    private float speed;
    private bool bStarted = false;
    private bool isUsed = false;
    #endregion

    #region Private Fields
    private float fSkillPassDuration;
    private SkillPass currentPass;
    private bool bActivateSound = false;
    private float timeActivated = 0;
    private float timeSkillPass1 = 0;
    private float timeSkillPass3 = 0;
    private float timeToFinish = 0;
    #endregion
    #region Private Methods -> ProcessSkill
    private void StartMe() {
    }
    #endregion

    #region Public Method
    public void ActivateSkill(int indexSkill) {
    }
    private void PlaySound() {
    }
    #endregion

    #region Private Methods -> SkillPass
    private void SkillPass1() {
    }
    private void SkillPass2() {
    }
    private void SkillPass3() {
    }
    #endregion

    #region Private Methods -> Update
    /// <summary>
    /// Public, but Unity calls it by name every frame, so it must keep this exact name.
    /// </summary>
    public void Update() {
    }
    #endregion

    #region Private Methods -> Reset
    private void ResetScript() {
    }
    #endregion
}
