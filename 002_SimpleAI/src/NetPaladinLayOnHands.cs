using UnityEngine;

public class NetPaladinLayOnHands : MonoBehaviour
{
    private const string ACTIVATE = "Activate";

    private GameObject hero;

    private NetSkill skill;

    private NetSkillPosition skillPosition;

    private NetSkillTargets skillTargets;

    private Renderer FX2;

    public Transform healingFXPrefab;

    /// <summary>
    /// This is a pool of effect instances, and fxIndex selects the next one. The index must stay
    /// within the array's length.
    /// </summary>
    private Transform[] healingFX;

    private int fxIndex;

    public float[] cooldown;

    private NetAttributesController heroAttributesController;

    private Transform myTransform;

    private Animation heroAnimator;

    private bool bStarted;

    private bool isUsed;

    private float timeToSkill;

    private float timeToPass1;

    private bool didPass1;

    private float timeToPass2;

    private bool didPass2;

    /// <summary>
    /// This counts the targets set through SetTargetClient and should be reset between casts.
    /// </summary>
    private int countTarges;

    public NetPaladinLayOnHands()
    {
    }

    private void StartMe()
    {
    }

    private void Update()
    {
    }

    public void ActivateSkill(int indexSkill)
    {
    }

    public void SkillPass1()
    {
    }

    public void SetTargetClient(GameObject target)
    {
    }

    private void PlaySound()
    {
    }

    private void SkillPass2()
    {
    }

    private void ResetScript()
    {
    }
}
