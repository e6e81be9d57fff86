using UnityEngine;
using uLink;

/// <summary>
/// Lay On Hands: a heal that plays a pooled healing effect.
/// </summary>
public class PaladinLayOnHands : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    #endregion

    #region Private Fields
    private GameObject hero;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    private Renderer FX2;
    /// <summary>
    /// A prefab cloned into healingFX. fxIndex cycles through the pool.
    /// </summary>
    public Transform healingFXPrefab;
    private Transform[] healingFX;
    private int fxIndex;
    #endregion
    #region Public Fields
    public float[] cooldown;
    #endregion
    #region Private Fields -> Self
    // Skill Info -> START
    private AttributesController heroAttributesController;
    private Transform myTransform;
    private Animation heroAnimator;
    // Skill Info -> END
    private bool bStarted = false;
    private bool isUsed = false;
    private float timeToSkill;
    /// <summary>
    /// Each pass runs once, gated by its did flag.
    /// </summary>
    private float timeToPass1;
    private bool didPass1;
    private float timeToPass2;
    private bool didPass2;
    #endregion

    #region Private Methods -> Process Skill
    private void StartMe() {
	}
    #endregion

    #region Private Methods -> Update
    /// <summary>
    /// Unity calls this by name every frame.
    /// </summary>
    void Update() {
    }
    #endregion

    #region Public Methods
    public void ActivateSkill(int indexSkill) {

	}
    #endregion
    #region Private Methods -> Skill Pass
    public void SkillPass1() {
    }

    private void PlaySound() {

    }
    private void SkillPass2() {
    }
    #endregion

    #region Private Methods -> Animation
    private void ResetScript() {
    }
    #endregion
}
