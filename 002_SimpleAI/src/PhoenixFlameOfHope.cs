using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Flame of Hope: a buff on allies with a debuff step.
/// </summary>
public class PhoenixFlameOfHope : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";
    /// <summary>
    /// Texture property name. It must match the shader.
    /// </summary>
    private const string MAIN_TEX = "_MainTex";

    private const string DEBUFF = "Debuff";
    #endregion

    #region Private Fields
    private GameObject hero;
    private Transform heroTransform;
    private Animation heroAnimation;
    private AttributesController heroAttributesController;
    private Material standardTexture;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    private Skill skill;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private int skillIndex;
    private int fxIndex;
    private Transform myTransform;
    /// <summary>
    /// Heroes currently in range. Entries come and go through SetTarget and UnsetTarget.
    /// </summary>
    List<Transform> lstHeroes;
    public Animation explosion;
    public float[] cooldown;
    public float[] buffDuration;
    #endregion

    #region Public Fields -> Self
    // Skill Info -> END
    private Transform effect;
    public Material[] effectTexture;
    public List<Transform> FXTargets;
    public List<Transform> FX2Targets;
    public bool bStarted = false;
    private float timeToPass1;
    private bool didPass1;
    private float timeToPass2;
    private bool didPass2;
    /// <summary>
    /// Makes sure the debuff is applied only once per activation.
    /// </summary>
    private bool didDebuff;
    private bool isUsed = false;
    private float timeToSkill;
    /// <summary>
    /// The target whose attributes get the buff, kept so it can be undone.
    /// </summary>
    private AttributesController affectedAtt;
    #endregion
    #region Private Methods -> Update
    void Update() {
    }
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

    private void SkillPass2() {
    }
    public void SetTarget(Transform targ) {

    }

    private void UnsetTarget(Transform targ) {
    }

    public void Debuff() {
    }

    public void DeactiveBirds() {
    }
    #endregion

    #region Private Methods -> Reset
    private void ResetScript() {
    }
    #endregion
}
