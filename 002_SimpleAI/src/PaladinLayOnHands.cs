/*
 * Runs a single-target heal on a short fixed timeline: at 0.1 s this object's renderer turns on
 * and a sound plays, and at 0.5 s the effect is applied to skill.target, a pooled healing FX is
 * placed on that target, and the skill resets.
 */
using UnityEngine;
using uLink;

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
    public Transform healingFXPrefab;
    /// <summary>
    /// A fixed pool of five FX instances, filled in StartMe and reused in turn.
    /// </summary>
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
    private float timeToPass1;
    private bool didPass1;
    private float timeToPass2;
    private bool didPass2;
    #endregion

    #region Private Methods -> Process Skill
    private void StartMe() {
        skill = GetComponent<Skill>();
        hero = transform.parent.gameObject;
        heroAttributesController = hero.GetComponent<AttributesController>();
        FX2 = renderer;
        healingFX = new Transform[5];
        for (int i = 0; i < healingFX.Length; i++) {
            // Instantiated with no parent, so the instances stay where they are placed instead of
            // moving with the hero.
            healingFX[i] = (Transform)Instantiate(healingFXPrefab);
            healingFX[i].gameObject.SetActive(false);
        }
        timeToPass1 = 0.1f;
        timeToPass2 = 0.5f;
        bStarted = true;
	}
    #endregion

    #region Private Methods -> Update
    void Update() {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (!didPass2 && timeToSkill >= timeToPass2) SkillPass2();
    }
    #endregion

    #region Public Methods
    public void ActivateSkill(int indexSkill) {
        if (!bStarted) StartMe();
        heroAttributesController.SetCooldown(System.Array.IndexOf(heroAttributesController.skillController.skills, skill), cooldown[indexSkill]);
        timeToSkill = 0;
        isUsed = true;
	}
    #endregion
    #region Private Methods -> Skill Pass
    public void SkillPass1() {
        didPass1 = true;
        FX2.enabled = true;
        PlaySound();
    }

    private void PlaySound() {
        audio.Play();
    }
    private void SkillPass2() {
        didPass2 = true;
        skill.ApplyEffectCurrentAgent(skill.target);
        healingFX[fxIndex].position = skill.target.transform.position;
        healingFX[fxIndex].gameObject.SetActive(true);
        // Round robin: after index 4 comes 0 again. Nothing here hides an instance after use;
        // reusing one only moves it.
        fxIndex = (fxIndex + 1) % healingFX.Length;
        ResetScript();
    }
    #endregion

    #region Private Methods -> Animation
    /// <summary>
    /// Clearing the pass flags lets the next ActivateSkill replay both passes.
    /// </summary>
    private void ResetScript() {
        FX2.enabled = false;
        isUsed = didPass1 = didPass2 = false;
    }
    #endregion
}
