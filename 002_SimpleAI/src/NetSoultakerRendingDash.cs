using UnityEngine;
using uLink;

/// <summary>
/// Rending Dash: the hero dashes forward with animated blades and trails.
/// </summary>
public class NetSoultakerRendingDash : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";
    #endregion

    #region Private Fields
    private GameObject hero;
    private Animation heroAnimation;
    private Transform heroTransform;
    private NetAttributesController heroAttributesController;
    private NetSkill skill;
    private NetSkillPosition skillPosition;
    private NetSkillTargets skillTargets;
    /// <summary>
    /// Stages run in declaration order, with timeActivated and timeSkillPass1 tracking the early
    /// ones.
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
    /// <summary>
    /// Set while the dash is underway. It decides whether a collision counts.
    /// </summary>
    private bool isChasing;
    private SkillEffectManager skillEffectManager;
    /// <summary>
    /// Set in the Inspector, one Animation for each blade.
    /// </summary>
    public Animation[] blades;
    public Transform trails;
    private bool bStarted = false;
    private bool isUsed = false;
    #endregion

    #region Private Fields
    private float fSkillPassDuration;
    private SkillPass currentPass;
    private bool bActivateSound = false;
    private float timeActivated = 0f;
    private float timeSkillPass1 = 0f;
    private float timeToFinish = 0f;
    #endregion
    #region Private Methods -> ProcessSkill
    private void StartMe() {
    }
	
    public void SetTarget(Transform targ) {
	}
    #endregion

    #region Public Methods
    public void ActivateSkill(int indexSkill) {
    }
    #endregion

    #region Private Methods -> SkillPass
    private void SkillPass1() {

	}

	void SkillPass2() {
	}
    #endregion

    #region Private Methods -> Update
    private void UpdateAlpha(float newAlpha) {
    }
    /// <summary>
    /// Unity calls this by name every frame.
    /// </summary>
    void Update() {
    }

    void Finished() {
    }
    #endregion

    #region Private Methods -> Animation
    private void ResetScript() {
    }
    #endregion

    #region Private Methods -> Collision
    /// <summary>
    /// A Unity physics message. It needs a collider and a rigidbody on one side, or it never fires.
    /// </summary>
    private void OnCollisionEnter(Collision collision) {
	}
    #endregion
}
