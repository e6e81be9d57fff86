using UnityEngine;
using uLink;
/// <summary>
/// Eagle Flight: the hero flies to a target, strikes with a sword and fades out.
/// </summary>
public class PaladinEagleFlight : MonoBehaviour {

    #region Private Consts
    private const string EAGLE_START = "eaglestart";
    private const string EAGLE_END = "eagleend";
    /// <summary>
    /// Clip names with an embedded space. They must match the asset names character for character.
    /// </summary>
    private const string FX_EAGLE_START = "EagleFlight _anima";
    private const string FX_EAGLE_END = "EagleFlight _end_anima";

    private const string TARGET = "target";
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";

    private const string ON_UPDATE = "onupdate";
    /// <summary>
    /// Must match UpdatePosition and SkillPass2 respectively.
    /// </summary>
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
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    #endregion

    #region Public Fields
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private Transform heroTransform;
    private float flightTime;
    private float lobHeight;
    private float lobTime;
    private AttributesController heroAttributes;
    private Animation animator;
    private Animation eagleEffect;
    private GameObject blindingBall;
    private Transform target;
    private Transform brightAndMagicSwordOfHeavens;
    private Transform sword;
    private Transform cometa;
    private Transform explosion;
    private Transform fire;
    private Transform graphics;
    /// <summary>
    /// fadeOutDelay and fadeOutTime are set in the Inspector and time the alpha fade.
    /// </summary>
    public float fadeOutDelay;
    public float fadeOutTime;
    // Skill Info -> END
    private bool bStarted = false;
    private bool isUsed = false;
    private float timeToSkill;
    #endregion

    #region Private Fields
    /// <summary>
    /// Time and did flag pairs, one for each stage, so each stage fires once.
    /// </summary>
    private float timeToPass1;
    private bool didPass1;
    private float timeToImpactFX;
    private bool didImpactFX;
    private float timeToPass2;
    private bool didPass2;
    private float timeToPass3;
    private bool didPass3;
    /// <summary>
    /// The final reset step. It must come after all other stages.
    /// </summary>
    private float timeToReset;
    private bool didReset;
    #endregion

    #region Private Methods -> Process Skill
    private void StartMe() {
    }
    #endregion

    #region Private Methods -> Update
    void Update() {

	}
    #endregion
    #region Public Methods
    public void ActivateSkill(int indexSkill) {
    }

    private void UpdatePosition(Vector3 newPosition) {
    }
    #endregion

    #region Private Methods -> Skill Pass
    public void SkillPass1() {
    }
    private void PlaySound() {
    }

    private void ActivateSword() {
	}

    private void DeactivateSword() {
	}

	public void SkillPass2() {
    }
    private void ImpactFX() {
    }
    private void SkillPass3() {
    }
    private void UpdateFXAlpha(float newAlpha) {
    }
    #endregion

    #region Private Methods -> Animation
    void ResetScript() {
    }
    #endregion
}
