/*
 * Makes the hero dig underground, where it cannot be hit or attack, then emerge with an area
 * effect. When the cast clip ends, a hole opens at the hero's spot and is detached from this
 * object. When the hole clip ends, the hero's renderers, shadow and health bar hide, both combat
 * flags are set, and a moving pile follows the hero while the hole fades. After duration[level],
 * the hole reopens at the hero, the hero returns, the pile and explosion play, and non-client
 * peers apply the effect. After the pile clip, the hero's end clip plays, the pieces hide, the
 * hole reattaches and completion is reported.
 */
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
        if (bStarted) return;
        bStarted = true;
        myTransform = transform;
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        heroTransform = hero.transform;
        heroAnimation = hero.GetComponentInChildren<Animation>();
        heroAttributesController = skill.heroAttributes;
        // The health bar is found through the hero's health manager so it can be hidden while the
        // hero is underground.
        healthBar = heroAttributesController.NetHealthManager.healthBar.GetComponent<NetHealthBar>();
        shadow = heroAttributesController.shadow;
        pileParent = myTransform.Find("PileParent");
        pile = pileParent.Find("Pile").animation;
        pileMoving = pileParent.Find("PileMoving").animation;
        stones = pile.renderer;
        avalanche = pileMoving.renderer;
        holeParent = myTransform.Find("HoleParent");
        hole = holeParent.Find("Hole").animation;
        holeRenderer = hole.renderer;
        explosion = myTransform.Find("Explosion");
        timeToPass1 = heroAnimation[ACTIVATE].length;
        // Passes 1 and 2 depend only on clip lengths, so they are fixed once. The later passes
        // depend on the level and are set at each activation.
        timeToPass2 = timeToPass1 + hole[ACTIVATE].length;
    }

    public void ActivateSkill(int indexSkill)
    {
        StartMe();
        skillIndex = indexSkill;
        // Example: a 1.0 s cast, a 0.5 s hole clip, duration 4 and a 0.7 s pile clip put the
        // passes at 1.0, 1.5, 5.5 and 6.2 s.
        timeToPass3 = timeToPass2 + duration[skillIndex];
        timeToPass4 = timeToPass3 + pile[ACTIVATE].length;
        heroAnimation.CrossFade(ACTIVATE);
        heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
        isUsed = true;
    }

    private void SkillPass1()
    {
        didPass1 = true;
        // Unparenting keeps the hole at this world spot however this object's transform moves.
        // AttachHole restores the parent in Finished.
        holeParent.parent = null;
        holeParent.position = heroTransform.position;
        // The previous dig faded the hole to transparent, so its alpha is put back before it
        // opens.
        UpdateAlpha(1);
        hole.Play(ACTIVATE);
        PlaySound();
    }

    private void PlaySound()
    {
        GetComponent<AudioSource>().Play();
    }

    private void SkillPass2()
    {
        didPass2 = true;
        isUnder = didBurrow = true;
        heroAttributesController.ActiveHeroRenderer(false);
        shadow.enabled = false;
        healthBar.hidden = true;
        // Invincibility and the attack block are set together here and cleared together in
        // BringPillbugBack.
        heroAttributesController.isInvincible = heroAttributesController.cannotAttack = true;
        pileParent.gameObject.SetActive(true);
        avalanche.enabled = true;
        pileMoving.Play(ACTIVATE);
        // The hole fades from opaque to clear over 0.5 s while the hero moves underground.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.5f, "onupdate", "UpdateAlpha"));
    }

    private void BringArmor()
    {
        didPass4 = true;
        StartArmorAnimation();
        ArmorDown();
        Finished();
    }

    private void Update()
    {
        if (!isUsed) return;
        timeToSkill += Time.deltaTime;
        // While underground, the moving pile is moved onto the hero every frame to show where it
        // is.
        if (isUnder) pileParent.position = heroTransform.position;
        if (!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if (!didPass2 && timeToSkill >= timeToPass2) SkillPass2();
        if (!didPass3 && timeToSkill >= timeToPass3) OpenHoleOut();
        if (!didPass4 && timeToSkill >= timeToPass4) BringArmor();
    }

    private void StartArmorAnimation()
    {
        heroAnimation.CrossFade(DEACTIVATE);
    }

    private void ArmorDown()
    {
        pileParent.gameObject.SetActive(false);
        stones.enabled = avalanche.enabled = false;
        explosion.gameObject.SetActive(false);
    }

    private void OpenHoleOut()
    {
        didPass3 = true;
        holeParent.position = heroTransform.position;
        // The hole is made opaque again at the exit point, since it was faded out after entry.
        UpdateAlpha(1);
        hole.Play(DEACTIVATE);
        BringPillbugBack();
    }

    private void BringPillbugBack()
    {
        isUnder = false;
        heroAttributesController.ActiveHeroRenderer(true);
        shadow.enabled = stones.enabled = true;
        healthBar.hidden = false;
        heroAttributesController.isInvincible = heroAttributesController.cannotAttack = false;
        pileMoving.Stop();
        pile.Play(ACTIVATE);
        explosion.position = heroTransform.position;
        explosion.gameObject.SetActive(true);
        // The exit effect is applied only on non-client peers.
        if (!uLink.Network.isClient) skill.ApplyEffectCurrent();
    }

    private void AttachHole()
    {
        holeParent.parent = myTransform;
        // The hole goes back under this object at its local origin, ready to be detached again
        // next time.
        holeParent.localPosition = Vector3.zero;
    }

    private void UpdateAlpha(float newAlpha)
    {
        // Only alpha changes on the hole's material instance, and its RGB stays the same.
        Color c = holeRenderer.material.color;
        c.a = newAlpha;
        holeRenderer.material.color = c;
    }

    private void Finished()
    {
        AttachHole();
        skill.SetFinishedSkill();
    }

    private void ResetScript()
    {
        // Clears the underground state and all four stage flags and rewinds the clock.
        isUsed = isUnder = didBurrow = didPass1 = didPass2 = didPass3 = didPass4 = false;
        timeToSkill = 0;
    }
}
