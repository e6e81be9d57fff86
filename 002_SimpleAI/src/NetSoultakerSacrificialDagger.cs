/*
 * Fires a shot at skill.opponent and then deals damage over time. Once the cast clip has played,
 * the shot moves toward the target each frame. On arrival within minDistance, the hit, enemy and
 * caster effects appear. InvokeRepeating then calls ApplyDamage at once and every
 * effectDuration/effectTimes seconds, and Finished is scheduled for effectDuration seconds later.
 * While damage runs, Update keeps the enemy effect on the target and the caster effect on the
 * hero. Finished stops the ticks and the particle emission, plays Deactivate, fades the enemy
 * effect over that clip's length, and reports completion.
 */
using UnityEngine;
using uLink;

public class NetSoultakerSacrificialDagger : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";
    private const string ON_UPDATE = "onupdate";
    private const string ON_COMPLETE = "oncomplete";
    private const string UPDATE_POSITION = "UpdatePosition";
    private const string TIME = "time";
    private const string DELAY = "delay";
    private const string EASE_TYPE = "easeType";
    private const string FROM = "from";
    private const string TO = "to";
    #endregion

    #region Private Fields
    private GameObject hero;
    private Animation heroAnimation;
    private Transform heroTransform;
    private NetSkill skill;
    private NetSkillPosition skillPosition;
    private NetSkillTargets skillTargets;
    private SkillEffectManager skillEffectManager;
    private enum SkillPass {
        Activated,
        SkillPass1,
        SkillPass2
    }
    #endregion

    #region Public Fields
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private int skillIndex;
    private Transform target;
    // Skill Info -> END
    #endregion

    #region Public Fields -> Self
    public Transform shot;
    public bool didShot;
    public float minDistance;
    public float[] effectDuration;
    /// <summary>
    /// The number of damage intervals in one effect duration; it divides effectDuration, so it sets
    /// the tick spacing.
    /// </summary>
    public float effectTimes;
    public Transform hitEffect;
    public Transform attackPivot;
    public Transform enemyEffect;
    private Animation enemyEffectAnimation;
    private ParticleEmitter enemyEffectParticles;
    public Transform casterEffect;
    private ParticleEmitter casterEffectParticles;
    /// <summary>
    /// True while damage runs; Update keeps the effects on the target and on the hero only while it
    /// is set.
    /// </summary>
    private bool affecting;
    private float speed;
    private bool bStarted = false;
    private bool isUsed = false;
    #endregion

    #region Private Fields
    private float fSkillPassDuration;
    private SkillPass currentPass;
    private bool bActivateSound = false;
    private float timeActivated = 0f;
    private float timeSkillPass1 = 0f;
    #endregion
    #region Private Methods -> Process Skill
    /// <summary>
    /// Caches the effect components once; enemyEffect and casterEffect need Animation and
    /// ParticleEmitter components for the passes below.
    /// </summary>
    private void StartMe() {
        if (bStarted) return;
        bStarted = true;
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        heroTransform = hero.transform;
        heroAnimation = hero.GetComponentInChildren<Animation>();
        skillEffectManager = GetComponentInChildren<SkillEffectManager>();
        enemyEffectAnimation = enemyEffect.animation;
        enemyEffectParticles = enemyEffect.particleEmitter;
        casterEffectParticles = casterEffect.particleEmitter;
        fSkillPassDuration = heroAnimation[ACTIVATE].length;
    }
    #endregion

    #region Public Method
    public void ActivateSkill(int indexSkill) {
        skillIndex = indexSkill;
        // The target is fixed at activation.
        target = skill.opponent.transform;
        heroAnimation.CrossFade(ACTIVATE);
        skill.heroAttributes.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
        timeActivated = Time.time;
        currentPass = SkillPass.Activated;
        isUsed = true;
    }
    private void PlaySound() {
        bActivateSound = true;
        audio.Play();
    }
    #endregion

    #region Private Methods -> Skill Pass
    private void SkillPass1() {
        currentPass = SkillPass.SkillPass1;
        shot.position = attackPivot.position;
        shot.gameObject.SetActive(true);
        // Example: with a 10 unit gap and a 0.5 s cast clip, the shot moves at 20 units per
        // second, fixed for this cast.
        speed = Vector3.Distance(shot.position, target.position) / fSkillPassDuration;
        didShot = true;
    }
    private void SkillPass2() {
        currentPass = SkillPass.SkillPass2;
        didShot = false;
        shot.gameObject.SetActive(false);
        hitEffect.position = enemyEffect.position = target.position;
        hitEffect.gameObject.SetActive(true);
        enemyEffect.gameObject.SetActive(true);
        casterEffect.gameObject.SetActive(true);
        // Resets the alpha left by the previous cast's fade, before the effect is shown again.
        UpdateFXAlpha(1);
        enemyEffectAnimation.Play(ACTIVATE);
        enemyEffectParticles.emit = casterEffectParticles.emit = true;
        affecting = true;
        // Example: effectDuration 3 and effectTimes 4 give an interval of 0.75, so ticks come at
        // 0, 0.75, 1.5 and 2.25 until Finished cancels them at 3.
        InvokeRepeating("ApplyDamage", 0, effectDuration[skillIndex] / effectTimes);
        Invoke("Finished", effectDuration[skillIndex]);
    }
    private void ApplyDamage() {
        // Damage is applied only on the server; clients receive the same ticks but do nothing.
        if (!uLink.Network.isClient) skillEffectManager.ApplyEffectCurrent();
    }
    #endregion

    #region Private Methods -> Finished
    private void Finished() {
        CancelInvoke("ApplyDamage");
        affecting = false;
        enemyEffectParticles.emit = casterEffectParticles.emit = false;
        heroAnimation.CrossFade(DEACTIVATE);
        // The fade takes the length of the hero's Deactivate clip and calls UpdateFXAlpha each
        // frame.
        iTween.ValueTo(gameObject, iTween.Hash(FROM, 1f, TO, 0f, TIME, heroAnimation[DEACTIVATE].length, ON_UPDATE, "UpdateFXAlpha"));
        skill.SetFinishedSkill();
    }
    #endregion

    #region Private Methods -> Update
    public void Update() {
        if (!isUsed) return;
        if (!bActivateSound) PlaySound();
        // Unlike the switch in the called-shot skill, these are plain ifs, so a shot launched here
        // also moves in the same frame.
        if (currentPass == SkillPass.Activated && Time.time - timeActivated >= fSkillPassDuration) SkillPass1();
        if (didShot) {
            shot.position = Vector3.MoveTowards(shot.position, target.position, speed * Time.deltaTime);
            if (Vector3.Distance(shot.position, target.position) <= minDistance) SkillPass2();
        }
        // The target and caster effects stop following once Finished clears affecting.
        if (!affecting) return;
        enemyEffect.position = target.position;
        casterEffect.position = heroTransform.position;
    }
    #endregion

    #region Private Methods -> Reset
    private void ResetScript() {
        shot.gameObject.SetActive(false);
        hitEffect.gameObject.SetActive(false);
        isUsed = didShot = affecting = bActivateSound = false;
        currentPass = SkillPass.Activated;
    }
    /// <summary>
    /// Writes alpha on every renderer under the enemy effect.
    /// </summary>
    private void UpdateFXAlpha(float newAlpha) {
        foreach (Renderer r in enemyEffect.GetComponentsInChildren<Renderer>()) {
            Color c = r.material.color;
            c.a = newAlpha;
            r.material.color = c;
        }
    }
    #endregion
}
