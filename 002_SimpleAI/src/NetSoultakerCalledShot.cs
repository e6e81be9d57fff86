/*
 * Runs a targeted shot that paralyzes one opponent. ActivateSkill locks onto skill.opponent and
 * starts the cast, and Update then steps through the passes in a switch. Once the cast clip has
 * played, a shot leaves attackPivot and moves toward the target each frame. When it comes within
 * minDistance, the hit and paralyze effects appear on the target and the server applies the skill
 * effect. The paralyze effect follows the target until effectDuration[skillIndex] has passed; the
 * hero then plays Deactivate, and the finish is reported once that clip has had time to play.
 */
using UnityEngine;
using uLink;

public class NetSoultakerCalledShot : MonoBehaviour {

    #region Private Consts
    private const string ACTIVATE = "Activate";
    private const string DEACTIVATE = "Deactivate";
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
    private Transform myTransform;
    private Transform target;
    // Skill Info -> END
    #endregion

    #region Public Fields -> Self
    public Transform shot;
    /// <summary>
    /// True while the shot is in flight; SkillPass1 sets it and SkillPass2 and ResetScript clear
    /// it.
    /// </summary>
    public bool didShot;
    public float minDistance;
    /// <summary>
    /// Indexed by the skillIndex given to ActivateSkill.
    /// </summary>
    public float[] effectDuration;
    public Transform hitEffect;
    public Transform paralyzeEffect;
    public Transform attackPivot;
    private bool doingDamage;
    private float speed;
    private bool bStarted = false;
    private bool isUsed = false;
    #endregion

    #region Private Fields
    private float fSkillPassDuration;
    private SkillPass currentPass;
    private bool bActivateSound = false;
    private float timeActivated = 0;
    private float timeSkillPass1 = 0;
    private float timeSkillPass3 = 0;
    private float timeToFinish = 0;
    #endregion
    #region Private Methods -> ProcessSkill
    /// <summary>
    /// Reads the Activate clip length once; the bStarted guard keeps later calls from repeating the
    /// lookups.
    /// </summary>
    private void StartMe() {
        if (bStarted) return;
        bStarted = true;
        myTransform = transform;
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        heroTransform = hero.transform;
        heroAnimation = hero.GetComponentInChildren<Animation>();
        fSkillPassDuration = heroAnimation[ACTIVATE].length;
    }
    #endregion

    #region Public Method
    /// <summary>
    /// The target is fixed at activation, so a later change of skill.opponent does not redirect
    /// this cast.
    /// </summary>
    public void ActivateSkill(int indexSkill) {
        skillIndex = indexSkill;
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

    #region Private Methods -> SkillPass
    private void SkillPass1() {
        currentPass = SkillPass.SkillPass1;
        shot.position = attackPivot.position;
        shot.gameObject.SetActive(true);
        // The speed is chosen so the shot would cover the starting gap in one cast length.
        // Example: 12 units over a 0.6 s clip gives 20 units per second; if the target moves,
        // arrival takes longer or shorter.
        speed = Vector3.Distance(shot.position, target.position) / fSkillPassDuration;
        didShot = true;
    }
    private void SkillPass2() {
        currentPass = SkillPass.SkillPass2;
        didShot = false;
        shot.gameObject.SetActive(false);
        hitEffect.position = paralyzeEffect.position = target.position;
        hitEffect.gameObject.SetActive(true);
        paralyzeEffect.gameObject.SetActive(true);
        timeToFinish = Time.time + effectDuration[skillIndex];
        // Only the server applies the paralyze effect; clients only show the visuals.
        if (!uLink.Network.isClient) skill.ApplyEffectCurrentAgent(target.gameObject);
    }
    private void SkillPass3() {
        currentPass = SkillPass.SkillPass3;
        timeSkillPass3 = Time.time;
        hitEffect.gameObject.SetActive(false);
        paralyzeEffect.gameObject.SetActive(false);
        heroAnimation.CrossFade(DEACTIVATE);
    }
    #endregion

    #region Private Methods -> Update
    public void Update() {
        if (!isUsed) return;
        if (!bActivateSound) PlaySound();
        switch (currentPass) {
            case SkillPass.Activated:
                if (Time.time - timeActivated >= fSkillPassDuration) SkillPass1();
                break;
            case SkillPass.SkillPass1:
                // MoveTowards does not overshoot, so the shot stops on the target rather than
                // passing it.
                shot.position = Vector3.MoveTowards(shot.position, target.position, speed * Time.deltaTime);
                if (Vector3.Distance(shot.position, target.position) <= minDistance) SkillPass2();
                break;
            case SkillPass.SkillPass2:
                paralyzeEffect.position = target.position;
                if (Time.time >= timeToFinish) SkillPass3();
                break;
            case SkillPass.SkillPass3:
                // The pass stays SkillPass3, so this check is repeated each frame until
                // ResetScript sets isUsed to false.
                if (Time.time - timeSkillPass3 >= heroAnimation[DEACTIVATE].length) skill.SetFinishedSkill();
                break;
        }
    }
    #endregion

    #region Private Methods -> Reset
    /// <summary>
    /// Only the shot is hidden here; SkillPass3 has already hidden the hit and paralyze effects.
    /// </summary>
    private void ResetScript() {
        shot.gameObject.SetActive(false);
        isUsed = didShot = bActivateSound = false;
        currentPass = SkillPass.Activated;
    }
    #endregion
}
