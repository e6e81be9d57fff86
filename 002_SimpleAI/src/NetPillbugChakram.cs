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

    /// <summary>
    /// Two public target counts exist. Check which one the code reads before tuning either in the
    /// inspector.
    /// </summary>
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

    /// <summary>
    /// This timeout gives up on the chakram's flight when a target is never reached.
    /// chakramTimerTimeout holds the time counted so far.
    /// </summary>
    private float crakramTimeout;

    private float chakramTimerTimeout;

    private int totalTargets;

    private int countTargets;

    public NetPillbugChakram()
    {
    }

    private void StartMe()
    {
    }

    public void ActivateSkill(int indexSkill)
    {
    }

    /// <summary>
    /// The number of targets arrives with the first target, so the count is known before the
    /// chakram starts moving.
    /// </summary>
    public void SetTargets(GameObject myTarget, int numTargets)
    {
    }

    public void SkillPass1()
    {
    }

    private void SkillPass2()
    {
    }

    private void Finished()
    {
    }

    public void Update()
    {
    }

    private void NextTarget()
    {
    }

    public void FinishedSkill()
    {
    }

    private void ResetScript()
    {
    }
}
