using UnityEngine;
using uLink;

/// <summary>
/// Sacrificial Dagger: a thrown dagger with effects on both the enemy and the caster.
/// </summary>
public class NetSoultakerSacrificialDagger : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";
    /// <summary>
    /// Keys and callback names given as strings. UPDATE_POSITION must match a method name exactly.
    /// </summary>
    private const string ON_UPDATE = "onupdate";
    private const string ON_COMPLETE = "oncomplete";
    private const string UPDATE_POSITION = "UpdatePosition";
    private const string TIME = "time";
    private const string DELAY = "delay";
    private const string EASE_TYPE = "easeType";
    private const string FROM = "from";
    private const string TO = "to";
    #endregion

    #region Private Fields
    private GameObject hero;
    private Animation heroAnimation;
    private Transform heroTransform;
    private NetSkill skill;
    private NetSkillPosition skillPosition;
    private NetSkillTargets skillTargets;
    private SkillEffectManager skillEffectManager;
    /// <summary>
    /// Stage order runs Activated, then SkillPass1, then SkillPass2.
    /// </summary>
    private enum SkillPass {
        Activated,
        SkillPass1,
        SkillPass2
    }
    #endregion

    #region Public Fields
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private int skillIndex;
    private Transform target;
    // Skill Info -> END
    #endregion

    #region Public Fields -> Self
    public Transform shot;
    public bool didShot;
    public float minDistance;
    /// <summary>
    /// Must hold an entry for every index it is read with.
    /// </summary>
    public float[] effectDuration;
    /// <summary>
    /// Read together with effectDuration to set how often the effect is applied.
    /// </summary>
    public float effectTimes;
    public Transform hitEffect;
    public Transform attackPivot;
    public Transform enemyEffect;
    /// <summary>
    /// Cached from enemyEffect and casterEffect, so it must be filled before use.
    /// </summary>
    private Animation enemyEffectAnimation;
    private ParticleEmitter enemyEffectParticles;
    public Transform casterEffect;
    private ParticleEmitter casterEffectParticles;
    /// <summary>
    /// Set while damage is being applied over time.
    /// </summary>
    private bool affecting;
    private float speed;
    private bool bStarted = false;
    private bool isUsed = false;
    #endregion

    #region Private Fields
    private float fSkillPassDuration;
    private SkillPass currentPass;
    private bool bActivateSound = false;
    private float timeActivated = 0f;
    private float timeSkillPass1 = 0f;
    #endregion
    #region Private Methods -> Process Skill
    private void StartMe() {
    }
    #endregion

    #region Public Method
    public void ActivateSkill(int indexSkill) {
    }
    private void PlaySound() {
    }
    #endregion

    #region Private Methods -> Skill Pass
    private void SkillPass1() {
    }
    private void SkillPass2() {
    }
    private void ApplyDamage() {
    }
    #endregion

    #region Private Methods -> Finished
    private void Finished() {
    }
    #endregion

    #region Private Methods -> Update
    /// <summary>
    /// Unity calls this by name every frame.
    /// </summary>
    public void Update() {
    }
    #endregion

    #region Private Methods -> Reset
    private void ResetScript() {
    }
    private void UpdateFXAlpha(float newAlpha) {
    }
    #endregion
}
