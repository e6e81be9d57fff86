using UnityEngine;

public class NetPillbugFlashBomb : MonoBehaviour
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

    private Renderer holdingBomb;

    private Transform flashBomb;

    private Animation explosion;

    private float height;

    private float time;

    private bool bStarted;

    private float timeToPass1;

    private bool didPass1;

    private float timeToPass2;

    private bool didPass2;

    private float timeToFinish;

    private bool didFinish;
    private bool isUsed;

    private float timeToSkill;

    public NetPillbugFlashBomb()
    {
    }

    public void Update()
    {
    }

    private void StartMe()
    {
    }

    public void ActivateSkill(int indexSkill)
    {
    }

    private void SkillPass1()
    {
    }

    private void SkillPass2()
    {
    }

    private void UpdatePosition(Vector3 newPosition)
    {
    }

    private void Explode()
    {
    }

    private void Finished()
    {
    }

    private void ResetScript()
    {
    }
}
