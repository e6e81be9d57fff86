using UnityEngine;

/// <summary>
/// Firewall: fires several shots that leave burning ground.
/// </summary>
public class PhoenixFirewall : MonoBehaviour {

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
    /// <summary>
    /// Indexed like cooldown, so both need the same length.
    /// </summary>
    public float[] duration;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private int skillIndex;
    private Transform myTransform;
    private bool didIt;
    /// <summary>
    /// One flag per shot, so each shot fires once.
    /// </summary>
    private bool[] didShots;
    private bool dismissWall;
    private bool burning;
    public System.Collections.Generic.List<Transform> targets;
    private System.Collections.Generic.List<Transform> trails;
    private int shotIndex;
    public System.Collections.Generic.List<Transform> shots;
    public System.Collections.Generic.List<Transform> fireplace;
    public System.Collections.Generic.List<Transform> burnFloor;
    // Skill Info -> END
    #endregion

    #region Public Fields -> Self
    public float speed;
    public float minDistance;
    private float effectFrequency;
    private float effectFrequencyTimer;
    public bool bStarted = false;
    private float timeToPass1;
    private bool didPass1;
    private float timeToFinish;
    private bool didFinish;
    private bool isUsed = false;
    private float timeToSkill;
    #endregion
    #region Private Fields
    private Transform shot;
    #endregion
    #region Private Methods -> Process Skill
    private void StartMe() {
    }
    #endregion

    #region Public Methods
    public void ActivateSkill(int indexSkill) {
    }

    public void DoShot() {

    }
    #endregion

    #region Private Method -> Skill Pass
    public void SkillPass1() {
    }

    /// <summary>
    /// The index refers into shots. It must be within that list's range.
    /// </summary>
    public void DeactiveShot(int index) {
    }

    public void DismissFireplace() {
    }

    public void FinishSkill() {
    }
    #endregion

    #region Private Methods -> Update
    public void Update() {
    }

    public void RemoveWall() {
    }

    public void Finished() {
    }
    #endregion

    #region Private Methods -> Reset
    private void ResetScript() {
    }
    #endregion

}
