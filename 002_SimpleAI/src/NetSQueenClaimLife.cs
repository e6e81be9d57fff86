/*
 * Runs a life-drain skill in passes timed from timeSkillPass2, the moment the hero's Activate clip
 * ends. SkillPass2 shows an explosion, turns on the hero's trails and marks every member of the
 * opposing team. timeToEffect seconds later, SkillPass3 pulls the markers back to the hero, fades
 * them and runs SkillPass4. At timeToFinish, SkillPass5 turns the trails off and reports that the
 * skill has finished. On the server each marked enemy is also recorded and given the skill effect,
 * and SkillPass4 turns that count into a single health change on the hero; clients only place
 * markers.
 */
using UnityEngine;
using System.Collections.Generic;
using uLink;

public class NetSQueenClaimLife : MonoBehaviour {
    #region Private Fields
    private GameObject hero;
    private float timeToSkill;
    private bool isUsed;
    private NetSkill skill;
    private NetSkillPosition skillPosition;
    private NetSkillTargets skillTargets;
    private bool didEffect;
    private bool didEffect2;
    private bool didPass5;
    private GameObject explosion;
    private GameObject explosion2;
    /// <summary>
    /// The SkillPass4 step has no enum value, because SkillPass3 calls it directly.
    /// </summary>
    private enum SkillPass {
        Activated,
        SkillPass2,
        SkillPass3,
        SkillPass5,
    }
    #endregion

    #region Public Fields
    /// <summary>
    /// Both timeToFinish and timeToEffect are offsets from timeSkillPass2, not from activation.
    /// </summary>
    public float timeToFinish;
    public float timeToEffect;
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private int skillIndex;
    private NetAttributesController heroAttributesController;
    private Transform myTransform;
    private Animation heroAnimation;
    private TrailRenderer[] trailRenderer;
    /// <summary>
    /// A pool of markers filled in order by SetTargetClient; enemies beyond the pool size get no
    /// marker but, on the server, are still recorded and affected.
    /// </summary>
    public List<Transform> FXTargets;
    private int fxIndex;
    private List<Transform> affectedTargets;
    private bool bStarted = false;
    #endregion

    #region Private Fields
    private float fSkillPassDuration;
    private SkillPass currentPass;
    private bool bActivateSound = false;
    private float timeSkillPass2 = 0f;
    #endregion
    #region Private Methods -> ProcessSkill
    /// <summary>
    /// The bStarted guard makes the lookups run once; the "Explosion" and "Explosion2" children and
    /// the hero's "Activate" clip must exist.
    /// </summary>
    private void StartMe() {
        if (bStarted) return;
        bStarted = true;
        myTransform = transform;
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        heroAnimation = hero.GetComponentInChildren<Animation>();
        heroAttributesController = skill.heroAttributes;
        trailRenderer = hero.GetComponentsInChildren<TrailRenderer>();
        explosion = myTransform.Find("Explosion").gameObject;
        explosion2 = myTransform.Find("Explosion2").gameObject;
        affectedTargets = new List<Transform>();
        fSkillPassDuration = heroAnimation["Activate"].length;
    }
    public void ActivateSkill(int indexSkill) {
        skillIndex = indexSkill;
        heroAnimation.CrossFade("Activate");
        heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
        currentPass = SkillPass.Activated;
        timeSkillPass2 = Time.time + fSkillPassDuration;
        isUsed = true;
    }
    #endregion
    #region Private Methods -> SkillPass
    public void SkillPass2() {
        currentPass = SkillPass.SkillPass2;
        explosion.transform.position = myTransform.position;
        explosion.SetActive(true);
        foreach (TrailRenderer t in trailRenderer) t.enabled = true;
        // The opposing team is chosen by the hero's layer: a BlueSide hero targets redTeam, and
        // any other layer targets blueTeam.
        foreach (GameObject enemy in hero.layer == LayerMask.NameToLayer("BlueSide") ? skill.redTeam : skill.blueTeam) {
            if (uLink.Network.isClient) SetTargetClient(enemy.transform);
            else SetTarget(enemy.transform);
        }
    }
    private void SkillPass3() {
        currentPass = SkillPass.SkillPass3;
        explosion2.transform.position = hero.transform.position;
        explosion2.SetActive(true);
        // Each marker flies to the hero's position at this moment; it does not follow the hero
        // afterwards.
        foreach (Transform fx in FXTargets)
            iTween.MoveTo(fx.gameObject, hero.transform.position, timeToEffect);
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", timeToEffect, "onupdate", "UpdateAlpha"));
        SkillPass4();
    }
    private void SkillPass4() {
        // Only the server changes health; clients return before the sum is made.
        if (uLink.Network.isClient) return;
        int drained = 0;
        foreach (NetSkillEffect effect in GetComponentsInChildren<NetSkillEffect>())
            drained -= (int)effect.effectHealthValue[skill.indexLevel] * affectedTargets.Count;
        heroAttributesController.SetCurrentHealth(drained, heroAttributesController.matchIndex, true, false);
    }
    private void SkillPass5() {
        currentPass = SkillPass.SkillPass5;
        foreach (TrailRenderer t in trailRenderer) t.enabled = false;
        skill.SetFinishedSkill();
    }
    #endregion
    #region Private Methods -> Update
    void Update() {
        if (!isUsed) return;
        // bActivateSound stops the sound from replaying each frame; ResetScript clears it for the
        // next cast.
        if (!bActivateSound) audio.Play();
        bActivateSound = true;
        if (currentPass == SkillPass.Activated && Time.time >= timeSkillPass2) SkillPass2();
        else if (currentPass == SkillPass.SkillPass2 && Time.time >= timeSkillPass2 + timeToEffect) SkillPass3();
        else if (currentPass == SkillPass.SkillPass3 && Time.time >= timeSkillPass2 + timeToFinish) SkillPass5();
    }
    #endregion

    #region Private Methods
    public void SetTarget(Transform targ) {
        // Targets on the hero's own layer are ignored, and so is any call made while the skill is
        // idle.
        if (!isUsed || targ.gameObject.layer == hero.layer) return;
        affectedTargets.Add(targ);
        skill.ApplyEffectCurrentAgent(targ.gameObject);
        SetTargetClient(targ);
    }
    public void SetTargetClient(Transform targ) {
        // Once the pool is used up, further calls do nothing; fxIndex goes back to 0 only in
        // ResetScript.
        if (fxIndex >= FXTargets.Count) return;
        FXTargets[fxIndex].position = targ.position;
        FXTargets[fxIndex].gameObject.SetActive(true);
        fxIndex++;
    }
    private void UpdateAlpha(float newAlpha) {
        foreach (Transform fx in FXTargets) {
            Color c = fx.renderer.material.color;
            c.a = newAlpha;
            fx.renderer.material.color = c;
        }
    }
    #endregion
    /// <summary>
    /// Markers are returned to full alpha before they are hidden, so the next cast starts opaque.
    /// </summary>
    void ResetScript() {
        UpdateAlpha(1);
        foreach (Transform fx in FXTargets) fx.gameObject.SetActive(false);
        explosion.SetActive(false);
        explosion2.SetActive(false);
        affectedTargets.Clear();
        fxIndex = 0;
        isUsed = bActivateSound = false;
        currentPass = SkillPass.Activated;
    }
}
