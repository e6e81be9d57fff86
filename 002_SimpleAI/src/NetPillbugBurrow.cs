using UnityEngine;

public class NetPillbugBurrow : MonoBehaviour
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

    private Rigidbody heroRigidy;

    public float[] duration;

    private Transform pileParent;

    private Animation pile;

    private Animation pileMoving;

    private Renderer stones;

    private Renderer avalanche;

    private Renderer shadow;

    private NetHealthBar healthBar;

    private Transform explosion;

    private Animation hole;

    private Renderer holeRenderer;

    private Transform holeParent;

    private Transform enemyFeedback;

    private NetInteraction_Chase heroChase;

    /// <summary>
    /// This tracks whether the hero is currently underground, separate from didBurrow, which marks
    /// that the burrow step has run this cast.
    /// </summary>
    private bool isUnder;

    private bool bStarted;

    private bool isUsed;

    private float timeToSkill;

    private float timeToPass1;

    private bool didPass1;

    private float timeToPass2;

    private bool didPass2;

    private float timeToPass3;

    private bool didPass3;

    private float timeToPass4;

    private bool didPass4;

    private bool didBurrow;

    public NetPillbugBurrow()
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

    private void PlaySound()
    {
    }

    private void SkillPass2()
    {
    }

    private void BringArmor()
    {
    }

    private void Update()
    {
    }

    private void StartArmorAnimation()
    {
    }

    private void ArmorDown()
    {
    }

    private void OpenHoleOut()
    {
    }

    private void BringPillbugBack()
    {
    }

    private void AttachHole()
    {
    }

    /// <summary>
    /// The parameter type must stay float so it matches the value sent to this fade callback.
    /// </summary>
    private void UpdateAlpha(float newAlpha)
    {
    }

    private void Finished()
    {
    }

    private void ResetScript()
    {
    }
}
