/*
 * Runs a timed summoning skill in three passes whose deadlines are set in Time.time seconds when
 * ActivateSkill runs; Update moves from one pass to the next as each deadline passes. On the
 * server, ActivateSkill also records the opponent, puts the effect pivot on it and sends the
 * opponent and destination positions to the other peers through NetSummoningWrapper, which
 * delivers them to SetTargetOnProxy. In the second pass an explosion plays and iTween drags the
 * pivot, and the recorded opponent if any, to the skill target. In the final pass the effect fades
 * before the skill reports it has finished. StartMe caches the components that ActivateSkill and
 * the passes read, so it has to run before them.
 */
using UnityEngine;
using uLink;

public class NetSQSummoning : MonoBehaviour {

    #region Private Fields
    private GameObject hero;
    private float timeToSkill;
    private bool isUsed;
    private NetSkill skill;
    private NetSkillPosition skillPosition;
    private NetSkillTargets skillTargets;
    private GameObject explosion;
    /// <summary>
    /// Passes advance in declaration order; Update compares currentPass against each value to
    /// choose the single next step.
    /// </summary>
    private enum SkillPass {
        Activated,
        SkillPass2,
        Final,
    }
    #endregion

    #region Public Fields
    /// <summary>
    /// Indexed by the skillIndex given to ActivateSkill, so it needs an entry for every index that
    /// can be passed in.
    /// </summary>
    public float[] cooldown;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private int skillIndex;
    private NetAttributesController heroNetAttributesController;
    private Animation heroAnimation;
    private GameObject myOpponent;
    private Transform skillTarget;
    private bool bStarted = false;
    // Skill Info -> END
    #endregion

    #region Public Fields -> Self
    public GameObject enemyEffectPivot;
    public GameObject enemyEffect;
    public TrailRenderer trails;

    #endregion

    #region Private Fields
    /// <summary>
    /// Length of the enemy effect's Activate clip; it sets both the duration of the pull movement
    /// and the duration of the fade.
    /// </summary>
    private float fSkillPassDuration;
    private float fCastingDuration;
    private SkillPass currentPass;
    /// <summary>
    /// These deadlines are absolute Time.time values, not durations.
    /// </summary>
    private float timeSkillPass2 = 0f;
    private float timeFinal = 0f;
    private float timeStartTrail = 0f;
    private float timeFinishTrail = 0f;
    private float timeToFinish = 0f;
    private bool bStartedTrails = false;
    private bool bFinishedTrails = false;
    private bool bFinished = false;
    #endregion
    #region Private Methods -> ProcessSkill
    /// <summary>
    /// The bStarted guard makes the lookups run once. A missing "Explosion" child or a missing
    /// "Activate" clip on the hero or on enemyEffect makes a line here throw.
    /// </summary>
    private void StartMe() {
        if (bStarted) return;
        bStarted = true;
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        heroAnimation = hero.GetComponentInChildren<Animation>();
        heroNetAttributesController = skill.heroAttributes;
        skillPosition = GetComponent<NetSkillPosition>();
        // The skill target is the NetSkillPosition object's own transform, so SetTargetOnProxy
        // moves that object when it writes the position.
        skillTarget = skillPosition.transform;
        explosion = transform.Find("Explosion").gameObject;
        fCastingDuration = heroAnimation["Activate"].length;
        fSkillPassDuration = enemyEffect.animation["Activate"].length;
    }
    public void StartTrail() {
        bStartedTrails = true;
        trails.enabled = true;
    }
    public void FinishTrail() {
        bFinishedTrails = true;
        trails.enabled = false;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Worked example: if Time.time is 10, the cast clip is 1.2 and the pass clip is 0.8, the trail
    /// starts at 10, SkillPass2 fires at 11.2, the trail and Final both come at 12.0, and Final
    /// then sets the finish time to 12.8.
    /// </summary>
    public void ActivateSkill(int indexSkill) {
        skillIndex = indexSkill;
        heroAnimation.CrossFade("Activate");
        // The cooldown slot is skill.indexSkill, but the duration comes from cooldown[skillIndex];
        // these are two separate indices.
        heroNetAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
        currentPass = SkillPass.Activated;
        timeStartTrail = Time.time;
        timeSkillPass2 = timeStartTrail + fCastingDuration;
        timeFinishTrail = timeFinal = timeSkillPass2 + fSkillPassDuration;
        isUsed = true;
        // Clients return here, so myOpponent stays null on them; on clients the pull then moves
        // only the pivot and no stun is applied.
        if (uLink.Network.isClient) return;
        myOpponent = skill.opponent;
        enemyEffectPivot.transform.position = myOpponent.transform.position;
        GetComponent<NetSummoningWrapper>().SetProxyTargetPRC(myOpponent.transform.position, skillTarget.position);
    }
    #endregion
    #region Private Methods -> SkillPass
    /// <summary>
    /// Used as the iTween onupdate target during Final, and called with 1 to restore full opacity;
    /// it writes alpha on each child renderer's material.
    /// </summary>
    private void UpdateAlpha(float newAlpha) {
        foreach (Renderer r in enemyEffect.GetComponentsInChildren<Renderer>()) {
            Color c = r.material.color;
            c.a = newAlpha;
            r.material.color = c;
        }
    }
    public void SkillPass2() {
        currentPass = SkillPass.SkillPass2;
        // The pivot position comes from ActivateSkill on the server, or from SetTargetOnProxy on
        // the other peers.
        explosion.transform.position = enemyEffectPivot.transform.position;
        explosion.SetActive(true);
        enemyEffectPivot.SetActive(true);
        enemyEffect.animation.Play("Activate");
        // iTween calls UpdatePosition each frame with the interpolated point, for
        // fSkillPassDuration seconds.
        iTween.ValueTo(gameObject, iTween.Hash("from", enemyEffectPivot.transform.position, "to", skillTarget.position, "time", fSkillPassDuration, "onupdate", "UpdatePosition"));
        if (myOpponent) StunEffect(myOpponent.GetComponent<NetAttributesController>());
    }
    /// <summary>
    /// RPC entry point; StartMe is called first so that enemyEffectPivot and skillTarget are ready
    /// before they are written.
    /// </summary>
    public void SetTargetOnProxy(Vector3 proxyOpponentPosition, Vector3 targetPosition) {
        StartMe();
        enemyEffectPivot.transform.position = proxyOpponentPosition;
        skillTarget.position = targetPosition;
    }
    private void Final() {
        currentPass = SkillPass.Final;
        // The finish deadline is one clip length after the fade starts, which matches the fade's
        // duration.
        timeToFinish = Time.time + fSkillPassDuration;
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", fSkillPassDuration, "onupdate", "UpdateAlpha"));
    }
    private void UpdatePosition(Vector3 newPosition) {
        enemyEffectPivot.transform.position = newPosition;
        if (myOpponent) myOpponent.transform.position = newPosition;
    }
    #endregion
    #region Private Methods -> Stun
    private void StunEffect(NetAttributesController agent) {
        skill.ApplyEffectCurrentAgent(agent.gameObject);
    }
    private void ToFinish() {
        bFinished = true;
        skill.SetFinishedSkill();
    }
    #endregion


    /// <summary>
    /// The else-if chain makes at most one pass transition per frame; the trail flags are checked
    /// on their own, so a trail change can happen in the same frame as a pass change.
    /// </summary>
    void Update() {
        if (!isUsed) return;
        if (!bStartedTrails && Time.time >= timeStartTrail) StartTrail();
        if (!bFinishedTrails && Time.time >= timeFinishTrail) FinishTrail();
        if (currentPass == SkillPass.Activated && Time.time >= timeSkillPass2) SkillPass2();
        else if (currentPass == SkillPass.SkillPass2 && Time.time >= timeFinal) Final();
        else if (currentPass == SkillPass.Final && !bFinished && Time.time >= timeToFinish) ToFinish();
    }
    #region Private Methods -> Animation
    /// <summary>
    /// Alpha goes back to 1 before the effect is hidden, so the next cast starts opaque.
    /// </summary>
    private void ResetScript() {
        UpdateAlpha(1);
        explosion.SetActive(false);
        enemyEffectPivot.SetActive(false);
        myOpponent = null;
        isUsed = bStartedTrails = bFinishedTrails = bFinished = false;
        currentPass = SkillPass.Activated;
    }
    #endregion
}
