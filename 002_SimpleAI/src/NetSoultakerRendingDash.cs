/*
 * Runs a dash. Once the cast clip has played, SkillPass1 takes this object's world position as the
 * end point, attaches the object to the hero, turns the hero toward the end point, shows trails
 * and blades, and has iTween move the hero there linearly over the cast length. While the hero is
 * moving, collisions on this attached object send the other transform to SetTarget, which on the
 * server applies the effect to enemies that have a NetAttributesController. SkillPass2 ends the
 * chase, plays the Deactivate animations and fades the trails, and Finished reports completion one
 * clip length later.
 */
using UnityEngine;
using uLink;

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
    /// True only between SkillPass1 and SkillPass2; SetTarget ignores collisions outside that
    /// window.
    /// </summary>
    private bool isChasing;
    private SkillEffectManager skillEffectManager;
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
    /// <summary>
    /// The bStarted guard makes the lookups run once.
    /// </summary>
    private void StartMe() {
        if (bStarted) return;
        bStarted = true;
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        heroTransform = hero.transform;
        heroAnimation = hero.GetComponentInChildren<Animation>();
        heroAttributesController = skill.heroAttributes;
        skillEffectManager = GetComponentInChildren<SkillEffectManager>();
        fSkillPassDuration = heroAnimation[ACTIVATE].length;
    }
	
    public void SetTarget(Transform targ) {
        // All four conditions must hold: chasing, server side, a different layer from the hero,
        // and a NetAttributesController on the target. A target touched again after leaving is
        // affected again.
        if (isChasing && !uLink.Network.isClient && targ.gameObject.layer != hero.layer && targ.GetComponent<NetAttributesController>())
            skillEffectManager.ApplyEffectCurrentAgent(targ.gameObject);
	}
    #endregion

    #region Public Methods
    public void ActivateSkill(int indexSkill) {
        skillIndex = indexSkill;
        heroAnimation.CrossFade(ACTIVATE);
        heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
        timeActivated = Time.time;
        currentPass = SkillPass.Activated;
        isUsed = true;
    }
    #endregion

    #region Private Methods -> SkillPass
    private void SkillPass1() {
        currentPass = SkillPass.SkillPass1;
        // The end point must be read before reparenting, because the localPosition reset below
        // moves this object onto the hero.
        Vector3 end = transform.position;
        transform.parent = heroTransform;
        transform.localPosition = Vector3.zero;
        heroTransform.LookAt(end);
        trails.gameObject.SetActive(true);
        // Restores full opacity after the fade of an earlier cast.
        UpdateAlpha(1);
        foreach (Animation blade in blades) blade.Play(ACTIVATE);
        isChasing = true;
        // The tween runs on the hero, so oncompletetarget points SkillPass2 back at this object;
        // iTween would otherwise look for it on the hero.
        iTween.MoveTo(hero, iTween.Hash("position", end, "time", fSkillPassDuration, "easeType", iTween.EaseType.linear, "oncomplete", "SkillPass2", "oncompletetarget", gameObject));
	}

	void SkillPass2() {
        currentPass = SkillPass.SkillPass2;
        isChasing = false;
        foreach (Animation blade in blades) blade.Play(DEACTIVATE);
        heroAnimation.CrossFade(DEACTIVATE);
        timeToFinish = Time.time + fSkillPassDuration;
        // The fade and the finish deadline use the same duration, so the trails are fully
        // transparent when Finished hides them.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", fSkillPassDuration, "onupdate", "UpdateAlpha"));
	}
    #endregion

    #region Private Methods -> Update
    private void UpdateAlpha(float newAlpha) {
        foreach (Renderer r in trails.GetComponentsInChildren<Renderer>()) {
            Color c = r.material.color;
            c.a = newAlpha;
            r.material.color = c;
        }
    }
    void Update() {
        if (!isUsed) return;
        if (!bActivateSound) audio.Play();
        bActivateSound = true;
        // These two checks are independent ifs, but SkillPass2 arrives only from the tween
        // callback, so the first check cannot lead straight into the second.
        if (currentPass == SkillPass.Activated && Time.time - timeActivated >= fSkillPassDuration) SkillPass1();
        if (currentPass == SkillPass.SkillPass2 && Time.time >= timeToFinish) Finished();
    }

    void Finished() {
        currentPass = SkillPass.SkillPass3;
        trails.gameObject.SetActive(false);
        skill.SetFinishedSkill();
    }
    #endregion

    #region Private Methods -> Animation
    private void ResetScript() {
        isUsed = isChasing = bActivateSound = false;
        currentPass = SkillPass.Activated;
    }
    #endregion

    #region Private Methods -> Collision
    /// <summary>
    /// Unity calls this for this object's collisions; while the object is attached to the hero it
    /// acts as the dash's hit area.
    /// </summary>
    private void OnCollisionEnter(Collision collision) {
        SetTarget(collision.transform);
	}
    #endregion
}
