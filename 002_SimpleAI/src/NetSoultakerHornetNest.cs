/*
 * Runs a hornet-nest skill. Once the hero's cast clip has played, SkillPass1 shows a nest at the
 * hero, and iTween carries it linearly to this object's position over the length of the nest's
 * Activate clip, then calls SkillPass2. SkillPass2 plays an explosion there, attaches one hornet
 * to each member of the opposing team up to maximumHornets, and starts the effect phase. During
 * that phase Update keeps each hornet above its target, the server applies the effect to every
 * affected target once per second, and the finish is reported after effectDuration seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using uLink;

public class NetSoultakerHornetNest : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";
    private const string ON_UPDATE = "onupdate";
    private const string ON_COMPLETE = "oncomplete";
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
    private Animation heroAnimation;
    private Transform heroTransform;
    private NetSkill skill;
    private NetSkillPosition skillPosition;
    private NetSkillTargets skillTargets;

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
    private Transform attackPivot;
    // Skill Info -> END
    #endregion

    #region Public Fields -> Self
    public Transform hornetNestPivot;
    public Transform hornetNest;
    public Transform explosionFX;
    public List<Transform> hornets;
    /// <summary>
    /// SetTargetClient has no bound of its own, so this limit is what keeps countTargets within the
    /// hornets list; it must not be larger than hornets.Count.
    /// </summary>
    public int maximumHornets;
    public float effectDuration;
    private float hornetHeight;
    private float movementTime;
    private float durationTimer;
    private List<GameObject> affectedTargets;
    private bool bStarted = false;
    private bool isUsed = false;
    #endregion

    #region Private Fields
    private float fSkillPassDuration;
    private int countTargets;
    private SkillPass currentPass;
    private bool bActivateSound = false;
    private float timeActivated = 0f;
    private float timeSkillPass1 = 0f;
    private float timeSkillPass2 = 0f;
    #endregion



    
    public bool applyDamage;
    private float timerTick;

    #region Private Methods -> Process Skill
    /// <summary>
    /// The hover height is taken from the first hornet's local y, so the hornets list must not be
    /// empty.
    /// </summary>
    private void StartMe() {
        if (bStarted) return;
        bStarted = true;
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        heroTransform = hero.transform;
        heroAnimation = hero.GetComponentInChildren<Animation>();
        attackPivot = heroTransform;
        affectedTargets = new List<GameObject>();
        fSkillPassDuration = heroAnimation[ACTIVATE].length;
        movementTime = hornetNest.animation[ACTIVATE].length;
        hornetHeight = hornets[0].localPosition.y;
	}
    #endregion
    #region Public Methods
    private void ActivateSkill(int indexSkill) {
        skillIndex = indexSkill;
        heroAnimation.CrossFade(ACTIVATE);
        skill.heroAttributes.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
        timeActivated = Time.time;
        currentPass = SkillPass.Activated;
        isUsed = true;
	}

    void Update() {
        if (!isUsed) return;
        if (!bActivateSound) PlaySound();
        // While the tween runs, the pass stays SkillPass1, so the return below skips everything
        // else until SkillPass2 is called back.
        if (currentPass == SkillPass.Activated && Time.time - timeActivated >= fSkillPassDuration) SkillPass1();
        if (currentPass != SkillPass.SkillPass2) return;
        // Example: with hornetHeight 1.5, a hornet sits 1.5 units above its target's pivot and
        // follows it every frame.
        for (int i = 0; i < countTargets; i++)
            hornets[i].position = affectedTargets[i].transform.position + Vector3.up * hornetHeight;
        if (applyDamage) {
            timerTick += Time.deltaTime;
            // The counter is reset rather than reduced by one, so overshoot is dropped. Ticks then
            // come at the first frame at or after each second: a frame at 0.98 and the next at
            // 1.03 gives a tick at 1.03 and a restart from 0.
            if (timerTick >= 1) {
                timerTick = 0;
                if (!uLink.Network.isClient)
                    foreach (GameObject t in affectedTargets) skill.ApplyEffectCurrentAgent(t);
            }
        }
        durationTimer += Time.deltaTime;
        // The pass is not changed here, so this check is repeated each frame after the deadline
        // until ResetScript stops Update.
        if (durationTimer >= effectDuration) skill.SetFinishedSkill();
    }
    private void PlaySound() {
        bActivateSound = true;
        audio.Play();
    }
    #endregion

    #region Private Methods -> SkillPass
    private void SkillPass1() {
        currentPass = SkillPass.SkillPass1;
        hornetNestPivot.position = attackPivot.position;
        hornetNestPivot.gameObject.SetActive(true);
        hornetNest.animation.Play(ACTIVATE);
        // oncomplete calls SkillPass2 on this object when the nest reaches it; onupdate drives
        // UpdatePosition for the movement.
        iTween.ValueTo(gameObject, iTween.Hash(FROM, attackPivot.position, TO, transform.position, TIME, movementTime, EASE_TYPE, iTween.EaseType.linear, ON_UPDATE, UPDATE_POSITION, ON_COMPLETE, SKILL_PASS_2));
    }
    private void SkillPass2() {
        currentPass = SkillPass.SkillPass2;
        explosionFX.position = hornetNestPivot.position;
        explosionFX.gameObject.SetActive(true);
        foreach (GameObject enemy in hero.layer == LayerMask.NameToLayer("BlueSide") ? skill.redTeam : skill.blueTeam)
            if (countTargets < maximumHornets) SetTargetClient(enemy);
        // Both timers restart here, at the start of the effect phase; ResetScript does not touch
        // them.
        durationTimer = timerTick = 0;
        applyDamage = true;
    }
    public void SetTargetClient(GameObject paramTarget) {
        affectedTargets.Add(paramTarget);
        hornets[countTargets].gameObject.SetActive(true);
        countTargets++;
    }
    private void UpdatePosition(Vector3 newPosition) {
        hornetNestPivot.position = newPosition;
    }
    #endregion

    #region Private Methods -> Animation
    /// <summary>
    /// Every hornet is hidden and the target count cleared, so the next cast fills the hornets list
    /// from index 0 again.
    /// </summary>
    private void ResetScript() {
        foreach (Transform h in hornets) h.gameObject.SetActive(false);
        hornetNestPivot.gameObject.SetActive(false);
        explosionFX.gameObject.SetActive(false);
        affectedTargets.Clear();
        countTargets = 0;
        isUsed = applyDamage = bActivateSound = false;
        currentPass = SkillPass.Activated;
    }
    #endregion
}
