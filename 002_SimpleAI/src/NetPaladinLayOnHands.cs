/*
 * Heals one target on a short fixed timeline. ActivateSkill sets the cooldown and starts the
 * clock. At 0.1 s the caster's renderer turns on and the sound plays. At 0.5 s the effect is
 * applied to skill.target on non-client peers, a pooled healing effect is placed on that target
 * and completion is reported, all in the same frame. Five healing-effect instances are created on
 * the first activation and reused in turn.
 */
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

    private int countTarges;

    public NetPaladinLayOnHands()
    {
    }

    private void StartMe()
    {
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        heroAttributesController = hero.GetComponent<NetAttributesController>();
        FX2 = renderer;
        // The pool holds five instances, created once and hidden until needed.
        healingFX = new Transform[5];
        for (int i = 0; i < healingFX.Length; i++)
        {
            healingFX[i] = (Transform)Instantiate(healingFXPrefab);
            healingFX[i].gameObject.SetActive(false);
        }
        timeToPass1 = 0.1f;
        timeToPass2 = 0.5f;
        bStarted = true;
    }

    private void Update()
    {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (!didPass2 && timeToSkill >= timeToPass2) SkillPass2();
    }

    public void ActivateSkill(int indexSkill)
    {
        if (!bStarted) StartMe();
        heroAttributesController.SetCooldown(skill.indexSkill, cooldown[indexSkill]);
        timeToSkill = 0;
        isUsed = true;
    }

    public void SkillPass1()
    {
        didPass1 = true;
        FX2.enabled = true;
        PlaySound();
    }

    public void SetTargetClient(GameObject target)
    {
        healingFX[fxIndex].position = target.transform.position;
        healingFX[fxIndex].gameObject.SetActive(true);
        // fxIndex wraps around, so the sixth placement reuses the first instance. Example: index 4
        // becomes (4+1)%5 = 0.
        fxIndex = (fxIndex + 1) % healingFX.Length;
        countTarges++;
    }

    private void PlaySound()
    {
        audio.Play();
    }

    private void SkillPass2()
    {
        didPass2 = true;
        // Only non-client peers apply the heal itself, but every peer places the visual on the
        // target.
        if (!uLink.Network.isClient) skill.ApplyEffectCurrentAgent(skill.target);
        SetTargetClient(skill.target);
        skill.SetFinishedSkill();
    }

    private void ResetScript()
    {
        FX2.enabled = false;
        countTarges = 0;
        // Clears the flags so the 0.1 s and 0.5 s stages can run again. FX2 is hidden and the
        // target count is cleared as well.
        isUsed = didPass1 = didPass2 = false;
    }
}
