using UnityEngine;
using uLink;

/// <summary>
/// Orc Leap: the hero lobs onto a target, then shakes the view on landing.
/// </summary>
public class OrcLeap : MonoBehaviour {

    #region Private Consts
    /// <summary>
    /// Animation clip names. They must match clips on the hero's Animation.
    /// </summary>
    private const string SKILL_2_A = "skill2a";
    private const string SKILL_2_C = "skill2c";
    private const string TARGET = "target";
    private const string ACTIVATE = "Activate";

    /// <summary>
    /// UPDATE_POSITION and SKILL_PASS_2 must match the method names UpdatePosition and SkillPass2.
    /// </summary>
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
    /// <summary>
    /// Set in the Inspector. lobHeight and lobTime shape the arc.
    /// </summary>
    public float jumpingTime;
    private float lobHeight;
    private float lobTime;
    private bool did;
    /// <summary>
    /// Cached trail renderers, turned on only during the jump.
    /// </summary>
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
    private void StartMe() {
    }

    public void ActivateSkill(int indexSkill) {
    }
    #endregion

    #region Private Methods -> SkillPass
    private void UpdatePosition(Vector3 newPosition) {
    }

    private void ShakePosition() {
    }

    public void SkillPass1() {
    }

    public void SkillPass2() {
    }

    private void SkillPass3() {
    }
    #endregion

    #region Private Methods -> Update
    private void Update() {
    }
    #endregion

    #region Private Methods -> Animation
    private void ResetScript() {
    }
    #endregion
}
