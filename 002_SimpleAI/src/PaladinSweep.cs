using UnityEngine;
using uLink;

/// <summary>
/// Sweep: a melee sweep with trails and a single effect renderer.
/// </summary>
public class PaladinSweep : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    #endregion

    #region Private Fields
    private GameObject hero;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    public TrailRenderer[] trails;
    private Renderer FX;
    #endregion
    #region Public Fields
    public float[] cooldown;
    #endregion
    #region Private Fields -> Self
    // Skill Info -> START
    private AttributesController heroAttributesController;
    private Transform myTransform;
    private Animation heroAnimation;
    // Skill Info -> END
    private bool bStarted = false;
    private bool isUsed = false;
    private float timeToSkill;
    /// <summary>
    /// Time and did flag pairs, so each pass runs once per activation.
    /// </summary>
    private float timeToPass1;
    private bool didPass1;
    private float timeToPass2;
    private bool didPass2;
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
    private void SkillPass2() {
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
