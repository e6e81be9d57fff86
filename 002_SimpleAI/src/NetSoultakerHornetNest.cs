using UnityEngine;
using System.Collections.Generic;
using uLink;

/// <summary>
/// Hornet Nest: a nest launches hornets at targets and applies damage on a tick.
/// </summary>
public class NetSoultakerHornetNest : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";
    /// <summary>
    /// Keys and method names given as strings. UPDATE_POSITION and SKILL_PASS_2 must match
    /// UpdatePosition and SkillPass2, or the callbacks never fire.
    /// </summary>
    private const string ON_UPDATE = "onupdate";
    private const string ON_COMPLETE = "oncomplete";
    private const string UPDATE_POSITION = "UpdatePosition";
    private const string SKILL_PASS_2 = "SkillPass2";
    /// <summary>
    /// Lower-case and camel-case keys are kept as written, because lookups by key are
    /// case-sensitive.
    /// </summary>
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
    private Transform attackPivot;
    // Skill Info -> END
    #endregion

    #region Public Fields -> Self
    public Transform hornetNestPivot;
    public Transform hornetNest;
    public Transform explosionFX;
    public List<Transform> hornets;
    /// <summary>
    /// Caps the number of hornets in use. Keep it no larger than the hornets list.
    /// </summary>
    public int maximumHornets;
    public float effectDuration;
    private float hornetHeight;
    private float movementTime;
    private float durationTimer;
    /// <summary>
    /// Keeps the targets already hit, so each is counted once per activation.
    /// </summary>
    private List<GameObject> affectedTargets;
    private bool bStarted = false;
    private bool isUsed = false;
    #endregion

    #region Private Fields
    private float fSkillPassDuration;
    private int countTargets;
    private SkillPass currentPass;
    private bool bActivateSound = false;
    private float timeActivated = 0f;
    private float timeSkillPass1 = 0f;
    private float timeSkillPass2 = 0f;
    #endregion



    
    /// <summary>
    /// Public so another script or the Inspector can turn damage on. timerTick paces the damage.
    /// </summary>
    public bool applyDamage;
    private float timerTick;

    #region Private Methods -> Process Skill
    private void StartMe() {
	}
    #endregion
    #region Public Methods
    /// <summary>
    /// Private, unlike the other skills, so it can only be reached by name, for example through a
    /// message.
    /// </summary>
    private void ActivateSkill(int indexSkill) {
	
	}

    void Update() {
    }
    private void PlaySound() {
    }
    #endregion

    #region Private Methods -> SkillPass
    private void SkillPass1() {
    }
    private void SkillPass2() {
    }
    public void SetTargetClient(GameObject paramTarget) {
    }
    /// <summary>
    /// Only reached by name through UPDATE_POSITION, so a rename breaks movement without any
    /// compile error.
    /// </summary>
    private void UpdatePosition(Vector3 newPosition) {
    }
    #endregion

    #region Private Methods -> Animation
    private void ResetScript() {
    }
    #endregion
}
