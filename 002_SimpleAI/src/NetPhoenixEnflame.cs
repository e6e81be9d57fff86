/*
 * Fires a homing fireball at the opponent, then burns the target over time. ActivateSkill locks
 * onto skill.opponent, crossfades the cast clip and sets the cooldown. When the cast clip ends,
 * the shot spawns at the hero, and Update moves it toward the target at speed. Within minDistance,
 * SkillPass2 swaps the shot for hit and fire effects that Update keeps on the target. Non-client
 * peers apply the effect about once per second while overtime remains. When overtimeDuration has
 * passed since the hit, FinishSkill hides the effects, plays the end clip and reports completion.
 */
using UnityEngine;

public class NetPhoenixEnflame : MonoBehaviour
{
    private const string ACTIVATE = "Activate";

    private const string DEACTIVATE = "Deactivate";

    private GameObject hero;

    private Animation heroAnimation;

    private Transform heroTransform;

    private NetAttributesController heroAttributesController;

    private NetSkill skill;

    private NetSkillPosition skillPosition;

    private NetSkillTargets skillTargets;

    public float[] cooldown;

    private int skillIndex;

    private Transform myTransform;

    private Transform target;

    public Transform shot;

    public Transform trail;

    public bool didShot;

    public float speed;

    public float minDistance;

    public Transform fireEffect;

    public float overtimeDuration;

    public float timerOvertimeDuration;

    public Transform spinningFire;

    public Transform enflameHit;

    private bool doingDamage;

    private float iTweenScaleTimer;

    private float effectFrequency;

    private float effectFrequencyTimer;

    public bool bStarted;

    private NetAttributesController targetAttributes;

    private float timeToPass1;

    private bool didPass1;

    private float timeToFinish;

    private bool didFinish;
    private bool isUsed;

    private float timeToSkill;

    public NetPhoenixEnflame()
    {
    }

    /// <summary>
    /// The bStarted guard makes repeat calls do nothing. The shot leaves when the cast clip ends,
    /// and damage ticks are one second apart.
    /// </summary>
    private void StartMe()
    {
        if (bStarted) return;
        bStarted = true;
        myTransform = transform;
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        heroTransform = hero.transform;
        heroAnimation = hero.GetComponentInChildren<Animation>();
        heroAttributesController = skill.heroAttributes;
        timeToPass1 = heroAnimation[ACTIVATE].length;
        effectFrequency = 1;
    }

    public void ActivateSkill(int indexSkill)
    {
        StartMe();
        skillIndex = indexSkill;
        // The target is fixed per activation. Update reads its position every frame, so the shot
        // and fire follow it as it moves.
        target = skill.opponent.transform;
        targetAttributes = target.GetComponent<NetAttributesController>();
        heroAnimation.CrossFade(ACTIVATE);
        heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
        isUsed = true;
    }

    public void SkillPass1()
    {
        didPass1 = true;
        shot.position = trail.position = heroTransform.position;
        shot.gameObject.SetActive(true);
        trail.gameObject.SetActive(true);
        didShot = true;
    }

    public void SkillPass2()
    {
        didShot = false;
        shot.gameObject.SetActive(false);
        DismissTrail();
        enflameHit.position = target.position;
        enflameHit.gameObject.SetActive(true);
        fireEffect.gameObject.SetActive(true);
        spinningFire.gameObject.SetActive(true);
        timerOvertimeDuration = overtimeDuration;
        // The tick timer starts full, and SkillPass2 runs inside Update before the damage block,
        // so the first tick lands in the same frame as the hit.
        effectFrequencyTimer = effectFrequency;
        // The finish time is set on the same skill clock. Example: a hit at 1.4 s with
        // overtimeDuration 3 finishes at 4.4 s.
        timeToFinish = timeToSkill + overtimeDuration;
        doingDamage = true;
    }

    public void FinishSkill()
    {
        didFinish = true;
        doingDamage = false;
        DismissEffect();
        Finished();
    }

    public void DismissEffect()
    {
        fireEffect.gameObject.SetActive(false);
        spinningFire.gameObject.SetActive(false);
        enflameHit.gameObject.SetActive(false);
    }

    public void DismissTrail()
    {
        trail.gameObject.SetActive(false);
    }

    private void Finished()
    {
        heroAnimation.CrossFade(DEACTIVATE);
        skill.SetFinishedSkill();
    }

    private void Update()
    {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (didShot)
        {
            // MoveTowards never overshoots, so the shot closes in step by step. minDistance
            // decides when it counts as a hit.
            shot.position = trail.position = Vector3.MoveTowards(shot.position, target.position, speed * Time.deltaTime);
            if (Vector3.Distance(shot.position, target.position) <= minDistance) SkillPass2();
        }
        if (!doingDamage) return;
        fireEffect.position = spinningFire.position = target.position;
        timerOvertimeDuration -= Time.deltaTime;
        effectFrequencyTimer += Time.deltaTime;
        // A tick needs both a full second since the last one and overtime left. Example: with
        // overtimeDuration 3, ticks come at roughly 0, 1 and 2 s after the hit.
        if (effectFrequencyTimer >= effectFrequency && timerOvertimeDuration > 0)
        {
            effectFrequencyTimer = 0;
            if (!uLink.Network.isClient) skill.ApplyEffectCurrentAgent(targetAttributes.gameObject);
        }
        // didFinish makes FinishSkill run only once for each activation.
        if (!didFinish && timeToSkill >= timeToFinish) FinishSkill();
    }

    private void ResetScript()
    {
        // Clears every stage flag and rewinds the clock, so the next activation replays the shot.
        isUsed = didPass1 = didShot = doingDamage = didFinish = false;
        timeToSkill = 0;
    }
}
