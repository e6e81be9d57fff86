using UnityEngine;

/// <summary>
/// Enflame: a fire shot that burns its target over time.
/// </summary>
public class PhoenixEnflame : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";
    #endregion

    #region Private Fields
    private GameObject hero;
    private Animation heroAnimation;
    private Transform heroTransform;
    private AttributesController heroAttributesController;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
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
    public Transform trail;
    public bool didShot;
    public float speed;
    public float minDistance;
    public Transform fireEffect;
    /// <summary>
    /// overtimeDuration is the total burn time, and timerOvertimeDuration counts it down.
    /// </summary>
    public float overtimeDuration;
    public float timerOvertimeDuration;
    public Transform spinningFire;
    public Transform enflameHit;
    private bool doingDamage;
    private float iTweenScaleTimer;
    /// <summary>
    /// Spacing between burn ticks while the burn lasts.
    /// </summary>
    private float effectFrequency;
    private float effectFrequencyTimer;
    public bool bStarted = false;
    /// <summary>
    /// Cached so burn ticks reach the same target after the shot lands.
    /// </summary>
    private AttributesController targetAttributes;
    #endregion

    #region Private Fields
    private float timeToPass1;
    private bool didPass1;
    private float timeToFinish;
    private bool didFinish;
    private bool isUsed = false;
    private float timeToSkill;
    #endregion
    #region Private Methods -> Process Skill
    private void StartMe() {
    }
    #endregion

    #region Public Methods
    public void ActivateSkill(int indexSkill) {
    }
    #endregion
    #region Private Methods -> SkillPass
    public void SkillPass1() {
    }

    public void SkillPass2() {
    }

    public void FinishSkill() {
    }
    public void DismissEffect() {
    }

    public void DismissTrail() {
    }

    private void Finished() {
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
