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

    /// <summary>
    /// This is public, so the inspector or other scripts may also set it. Reset it in ResetScript
    /// so the next cast fires a new shot.
    /// </summary>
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

    /// <summary>
    /// Use this together with didFinish so that the finish step runs once per cast.
    /// </summary>
    private float timeToFinish;

    private bool didFinish;
    private bool isUsed;

    private float timeToSkill;

    public NetPhoenixEnflame()
    {
    }

    private void StartMe()
    {
    }

    public void ActivateSkill(int indexSkill)
    {
    }

    public void SkillPass1()
    {
    }

    public void SkillPass2()
    {
    }

    public void FinishSkill()
    {
    }

    public void DismissEffect()
    {
    }

    public void DismissTrail()
    {
    }

    private void Finished()
    {
    }

    private void Update()
    {
    }

    private void ResetScript()
    {
    }
}
