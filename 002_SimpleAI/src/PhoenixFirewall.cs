/*
 * Runs a fire wall built from several shots. Once the Activate clip has played, SkillPass1
 * launches every shot from the hero. Update moves each shot still in flight toward the matching
 * targets entry, and DeactiveShot lands its fireplace and burn floor there. When the last shot
 * lands, burning starts with a deadline duration[skillIndex] seconds later. While burning, the
 * effect is applied once per second, and at the deadline FinishSkill clears the wall and resets.
 * The shots, targets, fireplace and burnFloor lists are matched by index, so each needs at least
 * shots.Count entries.
 */
using UnityEngine;

public class PhoenixFirewall : MonoBehaviour {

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
    public float[] duration;
    #endregion

    #region Private Fields -> Self
    // Skill Info -> START
    private int skillIndex;
    private Transform myTransform;
    private bool didIt;
    /// <summary>
    /// One landed flag per shot, made fresh in each ActivateSkill.
    /// </summary>
    private bool[] didShots;
    private bool dismissWall;
    private bool burning;
    public System.Collections.Generic.List<Transform> targets;
    private System.Collections.Generic.List<Transform> trails;
    private int shotIndex;
    public System.Collections.Generic.List<Transform> shots;
    public System.Collections.Generic.List<Transform> fireplace;
    public System.Collections.Generic.List<Transform> burnFloor;
    // Skill Info -> END
    #endregion

    #region Public Fields -> Self
    public float speed;
    public float minDistance;
    private float effectFrequency;
    private float effectFrequencyTimer;
    public bool bStarted = false;
    private float timeToPass1;
    private bool didPass1;
    private float timeToFinish;
    private bool didFinish;
    private bool isUsed = false;
    private float timeToSkill;
    #endregion
    #region Private Fields
    private Transform shot;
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
        effectFrequency = 1;
    }
    #endregion

    #region Public Methods
    public void ActivateSkill(int indexSkill) {
        StartMe();
        skillIndex = indexSkill;
        heroAnimation.CrossFade(ACTIVATE);
        heroAttributesController.SetCooldown(System.Array.IndexOf(heroAttributesController.skillController.skills, skill), cooldown[skillIndex]);
        isUsed = true;
        didShots = new bool[shots.Count];
    }

    public void DoShot() {
        // shotIndex advances with each shot and goes back to 0 only in ResetScript.
        shot = shots[shotIndex++];
        shot.position = heroTransform.position;
        shot.gameObject.SetActive(true);
    }
    #endregion

    #region Private Method -> Skill Pass
    public void SkillPass1() {
        didPass1 = true;
        while (shotIndex < shots.Count) DoShot();
        didIt = true;
    }

    public void DeactiveShot(int index) {
        didShots[index] = true;
        shots[index].gameObject.SetActive(false);
        fireplace[index].position = burnFloor[index].position = targets[index].position;
        fireplace[index].gameObject.SetActive(true);
        burnFloor[index].gameObject.SetActive(true);
        // While any shot has not landed, burning waits.
        if (System.Array.IndexOf(didShots, false) >= 0) return;
        burning = true;
        // Example: if the last shot lands at timeToSkill 1.8 and the duration is 4, the wall burns
        // until 5.8.
        timeToFinish = timeToSkill + duration[skillIndex];
    }

    public void DismissFireplace() {
        foreach (Transform t in fireplace) t.gameObject.SetActive(false);
    }

    public void FinishSkill() {
        didFinish = true;
        burning = false;
        dismissWall = true;
        RemoveWall();
        DismissFireplace();
        Finished();
    }
    #endregion

    #region Private Methods -> Update
    public void Update() {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        // didIt is part of the loop condition, so no shot moves before SkillPass1.
        for (int i = 0; didIt && i < shots.Count; i++)
        {
            if (didShots[i]) continue;
            shots[i].position = Vector3.MoveTowards(shots[i].position, targets[i].position, speed * Time.deltaTime);
            if (Vector3.Distance(shots[i].position, targets[i].position) <= minDistance) DeactiveShot(i);
        }
        // The counter advances only while burning, so the first tick comes one second after
        // burning starts.
        if (burning && (effectFrequencyTimer += Time.deltaTime) >= effectFrequency)
        {
            effectFrequencyTimer = 0;
            skill.ApplyEffectCurrent();
        }
        if (burning && !didFinish && timeToSkill >= timeToFinish) FinishSkill();
    }

    public void RemoveWall() {
        // FinishSkill sets dismissWall just before calling this, and the guard makes later calls
        // do nothing.
        if (!dismissWall) return;
        dismissWall = false;
        foreach (Transform t in burnFloor) t.gameObject.SetActive(false);
    }

    public void Finished() {
        heroAnimation.CrossFade(DEACTIVATE);
        ResetScript();
    }
    #endregion

    #region Private Methods -> Reset
    private void ResetScript() {
        isUsed = didIt = didPass1 = burning = didFinish = false;
        timeToSkill = 0;
        shotIndex = 0;
    }
    #endregion

}
