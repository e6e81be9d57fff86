/*
 * Runs a buff on skill.target, with bird markers that follow the heroes registered through
 * SetTarget. Once the Activate clip has played, SkillPass1 places the explosion at the hero with
 * the first effect material and plays it. After the explosion clip, SkillPass2 applies the buff,
 * shows one marker per registered hero up to the number of markers, and schedules Debuff after
 * buffDuration. Debuff switches to the second material, plays Deactivate, removes the buff, hides
 * the markers and resets, which puts back the material saved in StartMe.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhoenixFlameOfHope : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";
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
    /// Created on first use in StartMe and kept across casts; SetTarget and UnsetTarget keep it
    /// current.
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
    private bool didDebuff;
    private bool isUsed = false;
    private float timeToSkill;
    private AttributesController affectedAtt;
    #endregion
    #region Private Methods -> Update
    void Update() {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (!didPass2 && timeToSkill >= timeToPass2) SkillPass2();
        // The loop stops at the shorter list. Example: 3 heroes and 2 markers means only the first
        // two heroes have a marker following them.
        for (int i = 0; didPass2 && i < lstHeroes.Count && i < FXTargets.Count; i++)
            FXTargets[i].position = lstHeroes[i].position;
    }
    #endregion

    #region Private Methods -> Process Skill
    private void StartMe() {
        if (bStarted) return;
        bStarted = true;
        myTransform = transform;
        skill = GetComponent<Skill>();
        hero = myTransform.parent.gameObject;
        heroTransform = hero.transform;
        heroAnimation = hero.GetComponentInChildren<Animation>();
        heroAttributesController = hero.GetComponent<AttributesController>();
        timeToPass1 = heroAnimation[ACTIVATE].length;
        effect = explosion.transform;
        // The material in place at StartMe; ResetScript puts it back after the effect materials
        // are used.
        standardTexture = effect.renderer.material;
        // The buff lands once the hero's Activate clip and then the explosion's Activate clip have
        // played.
        timeToPass2 = timeToPass1 + explosion[ACTIVATE].length;
        if (lstHeroes == null) lstHeroes = new List<Transform>();
    }
    #endregion

    #region Public Methods
    public void ActivateSkill(int indexSkill) {
        StartMe();
        skillIndex = indexSkill;
        heroAnimation.CrossFade(ACTIVATE);
        heroAttributesController.SetCooldown(System.Array.IndexOf(heroAttributesController.skillController.skills, skill), cooldown[skillIndex]);
        isUsed = true;
    }
    #endregion
    #region Private Methods -> SkillPass
    public void SkillPass1() {
        didPass1 = true;
        effect.position = heroTransform.position;
        fxIndex = 0;
        effect.renderer.material = effectTexture[fxIndex];
        explosion.Play(ACTIVATE);
    }

    private void SkillPass2() {
        didPass2 = true;
        affectedAtt = skill.target.GetComponent<AttributesController>();
        skill.ApplyEffectBuffAgent(affectedAtt.gameObject);
        for (int i = 0; i < lstHeroes.Count && i < FXTargets.Count; i++) FXTargets[i].gameObject.SetActive(true);
        // Debuff is called by name on Unity's invoke timer.
        Invoke(DEBUFF, buffDuration[skillIndex]);
    }
    public void SetTarget(Transform targ) {
        // StartMe runs first so the list exists even if this is called before any activation; the
        // Contains check keeps each hero in the list once.
        StartMe();
        if (!lstHeroes.Contains(targ)) lstHeroes.Add(targ);
    }

    private void UnsetTarget(Transform targ) {
        StartMe();
        lstHeroes.Remove(targ);
    }

    public void Debuff() {
        // The guard makes Debuff run once per activation; ResetScript clears it.
        if (didDebuff) return;
        didDebuff = true;
        fxIndex = 1;
        effect.renderer.material = effectTexture[fxIndex];
        explosion.Play(DEACTIVATE);
        skill.RemoveBuff(affectedAtt.gameObject);
        DeactiveBirds();
        heroAnimation.CrossFade(DEACTIVATE);
        ResetScript();
    }

    public void DeactiveBirds() {
        foreach (Transform t in FXTargets) t.gameObject.SetActive(false);
    }
    #endregion

    #region Private Methods -> Reset
    private void ResetScript() {
        isUsed = didPass1 = didPass2 = didDebuff = false;
        timeToSkill = 0;
        // effect is null until StartMe has run, so the material is restored only after that.
        if (effect) effect.renderer.material = standardTexture;
    }
    #endregion
}
