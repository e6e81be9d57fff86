/*
 * Tosses a bomb onto this object's position, and a buff is applied on non-client peers on impact.
 * All timings are fixed in StartMe. The bomb shows in hand halfway through the cast clip. At the
 * end of the clip it appears two units above the hero and is tweened to this object over 0.5 s. It
 * explodes when that time is up.
 */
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
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (!didPass2 && timeToSkill >= timeToPass2) SkillPass2();
        if (!didFinish && timeToSkill >= timeToFinish)
        {
            didFinish = true;
            Explode();
            Finished();
        }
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
        holdingBomb = myTransform.Find("HoldingBomb").renderer;
        flashBomb = myTransform.Find("FlashBomb");
        explosion = myTransform.Find("Explosion").animation;
        height = 2;
        time = 0.5f;
        // Example: a 1.2 s cast clip puts the bomb in hand at 0.6 s, the throw at 1.2 s and the
        // explosion at 1.7 s.
        timeToPass1 = heroAnimation[ACTIVATE].length / 2;
        timeToPass2 = heroAnimation[ACTIVATE].length;
        timeToFinish = timeToPass2 + time;
    }

    public void ActivateSkill(int indexSkill)
    {
        StartMe();
        skillIndex = indexSkill;
        heroAnimation.CrossFade(ACTIVATE);
        heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
        isUsed = true;
    }

    private void SkillPass1()
    {
        didPass1 = true;
        holdingBomb.enabled = true;
    }

    private void SkillPass2()
    {
        didPass2 = true;
        holdingBomb.enabled = false;
        // The bomb is raised before the tween reads its position, so the throw starts above the
        // hero's head.
        UpdatePosition(heroTransform.position + Vector3.up * height);
        flashBomb.gameObject.SetActive(true);
        // The tween and the finish check both use time, so the explosion comes when the bomb
        // arrives.
        iTween.ValueTo(gameObject, iTween.Hash("from", flashBomb.position, "to", myTransform.position, "time", time, "onupdate", "UpdatePosition"));
    }

    private void UpdatePosition(Vector3 newPosition)
    {
        flashBomb.position = newPosition;
    }

    private void Explode()
    {
        flashBomb.gameObject.SetActive(false);
        explosion.transform.position = myTransform.position;
        explosion.Play(ACTIVATE);
        // Only non-client peers apply the buff, and every peer shows the explosion.
        if (!uLink.Network.isClient) skill.ApplyEffectBuff();
    }

    private void Finished()
    {
        heroAnimation.CrossFade(DEACTIVATE);
        skill.SetFinishedSkill();
    }

    private void ResetScript()
    {
        // Clears the stage flags and rewinds the clock. The timeline itself stays as StartMe set
        // it.
        isUsed = didPass1 = didPass2 = didFinish = false;
        timeToSkill = 0;
    }
}
