using UnityEngine;
using uLink;

/// <summary>
/// Blinding Light: a sky light and a scaling blinding ball.
/// </summary>
public class PaladinBlindingLight : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    /// <summary>
    /// Animation clip name. It must match the sky light's clip.
    /// </summary>
    private const string SKY_LIGHT_ANIM = "blinding_sky_anima";
    private const string FROM = "from";
    private const string TO = "to";
    private const string TIME = "time";

    private const string ON_UPDATE = "onupdate";
    /// <summary>
    /// Must match the method name UpdateScale.
    /// </summary>
    private const string UPDATE_SCALE = "UpdateScale";
    private const string EASY_TYPE = "easytype";
    #endregion

    #region Private Fields
    private GameObject hero;
    private bool isUsed;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    public TrailRenderer[] trails;
    private Renderer[] FX;
    #endregion

    #region Public Fields
    public float[] timeToFinish;
    private float effectTimer;
    private float timer;
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private AttributesController heroAttributesController;
    private Transform myTransform;
    private Transform FxTransform;
    private Animation heroAnimation;
    private Animation skyLight;
    private Transform blindingBall;
    // Skill Info -> END
    private bool bStarted = false;
    /// <summary>
    /// Each pass has a time and a did flag so it runs only once.
    /// </summary>
    private float timeToSkill;
    private float timeToPass1;
    private bool didPass1;
    private float timeToPass2;
    private bool didPass2;
    private float scallingTime = 0f;
    /// <summary>
    /// Set while the skill is shutting down, so later stages are skipped.
    /// </summary>
    private bool exitingSkill = false;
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

    private void PlaySound() {

    }

    private void UpdateScale(Vector3 newScale) {

	}

    void Update() {
    }

    private void SkillPass2() {
    }
    #endregion

    #region Private Methods -> Animation
    private void ResetScript() {
    }
    #endregion
}
