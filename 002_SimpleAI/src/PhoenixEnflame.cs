/*
 * Fires a burning shot at the hero's current target. Once the Activate clip has played, SkillPass1
 * launches the shot and its trail from the hero at a fixed speed. On arrival within minDistance,
 * SkillPass2 shows the hit and fire effects and starts damage over time, which lasts
 * overtimeDuration. Each second while time remains, the effect is applied to the target. When the
 * time runs out, FinishSkill hides the effects, plays Deactivate and resets.
 */
using UnityEngine;

public class PhoenixEnflame : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";
    #endregion

    #region Private Fields
    private GameObject hero;
    private Animation heroAnimation;
    private Transform heroTransform;
    private AttributesController heroAttributesController;
    private Skill skill;
    private SkillPosition skillPosition;
    private SkillTargets skillTargets;
    #endregion

    #region Public Fields
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private int skillIndex;
    private Transform myTransform;
    private Transform target;
    // Skill Info -> END
    #endregion

    #region Public Fields -> Self
    public Transform shot;
    public Transform trail;
    public bool didShot;
    public float speed;
    public float minDistance;
    public Transform fireEffect;
    public float overtimeDuration;
    /// <summary>
    /// Remaining damage time, counted down in Update from overtimeDuration.
    /// </summary>
    public float timerOvertimeDuration;
    public Transform spinningFire;
    public Transform enflameHit;
    private bool doingDamage;
    private float iTweenScaleTimer;
    private float effectFrequency;
    private float effectFrequencyTimer;
    public bool bStarted = false;
    private AttributesController targetAttributes;
    #endregion

    #region Private Fields
    private float timeToPass1;
    private bool didPass1;
    private float timeToFinish;
    private bool didFinish;
    private bool isUsed = false;
    private float timeToSkill;
    #endregion
    #region Private Methods -> Process Skill
    /// <summary>
    /// The bStarted guard lets ActivateSkill call this on every activation without repeating the
    /// lookups.
    /// </summary>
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
        effectFrequency = 1;
    }
    #endregion

    #region Public Methods
    public void ActivateSkill(int indexSkill) {
        StartMe();
        skillIndex = indexSkill;
        // The target is read from the hero's current target at activation and kept for the whole
        // cast.
        target = heroAttributesController.target.transform;
        targetAttributes = target.GetComponent<AttributesController>();
        heroAnimation.CrossFade(ACTIVATE);
        heroAttributesController.SetCooldown(System.Array.IndexOf(heroAttributesController.skillController.skills, skill), cooldown[skillIndex]);
        isUsed = true;
    }
    #endregion
    #region Private Methods -> SkillPass
    public void SkillPass1() {
        didPass1 = true;
        shot.position = trail.position = heroTransform.position;
        shot.gameObject.SetActive(true);
        trail.gameObject.SetActive(true);
        didShot = true;
    }

    public void SkillPass2() {
        didShot = false;
        shot.gameObject.SetActive(false);
        DismissTrail();
        enflameHit.position = target.position;
        enflameHit.gameObject.SetActive(true);
        fireEffect.gameObject.SetActive(true);
        spinningFire.gameObject.SetActive(true);
        timerOvertimeDuration = overtimeDuration;
        // Starting the counter at the full interval makes the first tick come in the same frame as
        // SkillPass2, since Update reaches the damage block right after.
        effectFrequencyTimer = effectFrequency;
        doingDamage = true;
    }

    public void FinishSkill() {
        doingDamage = false;
        DismissEffect();
        Finished();
    }
    public void DismissEffect() {
        fireEffect.gameObject.SetActive(false);
        spinningFire.gameObject.SetActive(false);
        enflameHit.gameObject.SetActive(false);
    }

    public void DismissTrail() {
        trail.gameObject.SetActive(false);
    }

    private void Finished() {
        heroAnimation.CrossFade(DEACTIVATE);
        ResetScript();
    }
    #endregion

    #region Private Methods -> Update
    void Update() {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (didShot)
        {
            shot.position = trail.position = Vector3.MoveTowards(shot.position, target.position, speed * Time.deltaTime);
            if (Vector3.Distance(shot.position, target.position) <= minDistance) SkillPass2();
        }
        if (!doingDamage) return;
        fireEffect.position = spinningFire.position = target.position;
        timerOvertimeDuration -= Time.deltaTime;
        effectFrequencyTimer += Time.deltaTime;
        // Resetting to 0 drops overshoot. Example: overtimeDuration 3.5 gives ticks at about 0, 1,
        // 2 and 3, with FinishSkill at 3.5.
        if (effectFrequencyTimer >= effectFrequency && timerOvertimeDuration > 0)
        {
            effectFrequencyTimer = 0;
            skill.ApplyEffectCurrentAgent(targetAttributes.gameObject);
        }
        if (timerOvertimeDuration <= 0) FinishSkill();
    }
    #endregion

    #region Private Methods -> Animation
    /// <summary>
    /// timeToSkill is cleared here, because the next ActivateSkill does not reset it.
    /// </summary>
    private void ResetScript() {
        isUsed = didPass1 = didShot = doingDamage = false;
        timeToSkill = 0;
    }
    #endregion
}
