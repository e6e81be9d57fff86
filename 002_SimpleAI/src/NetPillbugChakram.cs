/*
 * Throws a chakram that bounces through a chain of enemies and returns to the hero. On the server,
 * ActivateSkill takes the opposing team, puts skill.opponent first and keeps up to
 * numberOfTargets. It registers each one locally with SetTargets and sends each to the other peers
 * through the "MultTargets" RPC, and the first call carries the count that resets the list. When
 * the cast clip ends, the chakram spawns at the hero, and Update steers it to each target in turn.
 * Each hit places a pooled effect and applies the effect on non-client peers. After the last
 * target it flies back and finishes on arrival. A 2 s limit per leg skips targets it cannot reach.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetPillbugChakram : MonoBehaviour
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

    private Renderer holdingChakram;

    private Transform chakram;

    private Renderer chakramRenderer;

    private Transform trail;

    private Transform[] chakramHit;

    private int hitIndex;

    private bool chakramMoving;

    public float speed;

    private List<GameObject> targets;

    private Transform currTarget;

    public int targetNumbers;

    public int numberOfTargets;

    private int targetsCounter;

    private bool bStarted;

    private float timeToPass1;

    private bool didPass1;

    private float timeToPass2;

    private bool didPass2;

    private float timeToFinish;

    private bool didFinish;
    private bool isUsed;

    private float timeToSkill;

    private float crakramTimeout;

    private float chakramTimerTimeout;

    private int totalTargets;

    private int countTargets;

    public NetPillbugChakram()
    {
    }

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
        holdingChakram = myTransform.Find("HoldingChakram").renderer;
        chakram = myTransform.Find("Chakram");
        trail = chakram.Find("Trail");
        chakramHit = new Transform[myTransform.Find("ChakramHit").childCount];
        // Every child of ChakramHit becomes a pooled hit effect, used in turn by SkillPass2.
        for (int i = 0; i < chakramHit.Length; i++) chakramHit[i] = myTransform.Find("ChakramHit").GetChild(i);
        targets = new List<GameObject>();
        timeToPass1 = heroAnimation[ACTIVATE].length;
        // Each leg of the flight may take at most 2 s before the chakram moves on.
        crakramTimeout = 2;
    }

    public void ActivateSkill(int indexSkill)
    {
        StartMe();
        skillIndex = indexSkill;
        heroAnimation.CrossFade(ACTIVATE);
        heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
        isUsed = true;
        // Clients stop here and get their target list through the RPC instead.
        if (uLink.Network.isClient) return;
        // The hero's layer decides the enemy team. A hero on BlueSide targets redTeam, and any
        // other layer targets blueTeam.
        List<GameObject> enemies = new List<GameObject>(hero.layer == LayerMask.NameToLayer("BlueSide") ? skill.redTeam : skill.blueTeam);
        enemies.Remove(skill.opponent);
        // Remove then Insert puts the opponent first whether or not it was in the team list.
        // Example: team [A,B,C] with opponent B and numberOfTargets 2 becomes [B,A,C], and B then
        // A are hit.
        enemies.Insert(0, skill.opponent);
        int count = Mathf.Min(numberOfTargets, enemies.Count);
        for (int i = 0; i < count; i++)
        {
            // Only the first call passes the count, which tells each peer to start a new list. The
            // later calls pass 0 and append.
            SetTargets(enemies[i], i == 0 ? count : 0);
            GetComponent<uLink.NetworkView>().RPC("MultTargets", uLink.RPCMode.Others, uLink.NetworkView.Get(enemies[i]).viewID, i == 0 ? count : 0);
        }
    }

    public void SetTargets(GameObject myTarget, int numTargets)
    {
        StartMe();
        // A positive count clears the old targets, so each activation's chain starts empty.
        if (numTargets > 0)
        {
            targets.Clear();
            totalTargets = numTargets;
        }
        targets.Add(myTarget);
        countTargets = targets.Count;
    }

    public void SkillPass1()
    {
        didPass1 = true;
        holdingChakram.enabled = false;
        chakram.position = heroTransform.position;
        chakram.gameObject.SetActive(true);
        trail.gameObject.SetActive(true);
        targetsCounter = hitIndex = 0;
        chakramTimerTimeout = 0;
        // At least one target must be registered before the cast clip ends, or this index fails.
        currTarget = targets[0].transform;
        chakramMoving = true;
    }

    private void SkillPass2()
    {
        chakramHit[hitIndex].position = currTarget.position;
        chakramHit[hitIndex].gameObject.SetActive(true);
        // Hit effects are reused in turn, so with more hits than pooled children the oldest one
        // moves.
        hitIndex = (hitIndex + 1) % chakramHit.Length;
        if (!uLink.Network.isClient) skill.ApplyEffectCurrentAgent(currTarget.gameObject);
        NextTarget();
    }

    private void Finished()
    {
        heroAnimation.CrossFade(DEACTIVATE);
        skill.SetFinishedSkill();
    }

    public void Update()
    {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (!chakramMoving) return;
        chakramTimerTimeout += Time.deltaTime;
        chakram.position = Vector3.MoveTowards(chakram.position, currTarget.position, speed * Time.deltaTime);
        // Exact equality works because MoveTowards lands exactly on the goal when it is within one
        // step.
        if (chakram.position != currTarget.position)
        {
            // Running out of time on a leg skips that target with no hit or effect.
            if (chakramTimerTimeout >= crakramTimeout) NextTarget();
        }
        else if (currTarget == heroTransform) FinishedSkill();
        else SkillPass2();
    }

    private void NextTarget()
    {
        chakramTimerTimeout = 0;
        targetsCounter++;
        // Once every target has been visited, the hero becomes the last goal, and reaching it ends
        // the skill.
        currTarget = targetsCounter < countTargets ? targets[targetsCounter].transform : heroTransform;
    }

    public void FinishedSkill()
    {
        chakramMoving = false;
        chakram.gameObject.SetActive(false);
        foreach (Transform t in chakramHit) t.gameObject.SetActive(false);
        holdingChakram.enabled = true;
        Finished();
    }

    private void ResetScript()
    {
        isUsed = didPass1 = chakramMoving = false;
        // Stops the flight and clears the flags. The target list is kept until the next SetTargets
        // call with a count.
        timeToSkill = 0;
    }
}
