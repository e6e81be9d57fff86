/*
 * Dashes the hero toward a chosen point, limited to distance. On the server, ActivateSkill clamps
 * the point, moves this object there, sends it to peers through the "RSChargePosition" RPC and
 * starts the dash locally. SetChargePosition turns off the collider, gives the hero the glow
 * material, shows the charge effects, faces the point and tweens the hero there over the cast
 * clip. Charged, called when the tween completes, restores the collider, plays the explosion,
 * applies the effects on non-client peers and sets the fade timeline. SkillPass2 restores the
 * material and fades the glow, and completion comes after the end clip.
 */
using UnityEngine;

public class NetRedStormCharge : MonoBehaviour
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

    public float distance;

    private float timeToSkill;

    private float timeToPass2;

    private bool didPass2;

    private float timeToPass3;

    private bool didPass3;
    private bool isUsed;

    private Collider heroColider;

    private Renderer glowWeapon;

    private Animation glowAnimation;

    private Transform explosion;

    private bool isChasing;

    private bool didCharge;

    public NetSkillEffect[] skillEffects;

    public Transform[] chargeEffect;

    private Material standardMaterial;

    private bool bStarted;

    public NetRedStormCharge()
    {
    }

    private void StartMe()
    {
        if(bStarted) return;
        bStarted = true;
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        heroTransform = hero.transform;
        heroAnimation = hero.GetComponentInChildren<Animation>();
        heroAttributesController = skill.heroAttributes;
        skillPosition = GetComponent<NetSkillPosition>();
        heroColider = hero.collider;
        glowWeapon = transform.Find("GlowWeapon").renderer;
        glowAnimation = glowWeapon.animation;
        explosion = transform.Find("Explosion");
    }

    public void SetTarget(Transform targ)
    {
        // Reports about the hero itself are ignored. Any other transform starts a dash toward it.
        if(targ.gameObject != hero) SetChargePosition(targ.position);
    }

    public void ActivateSkill(int indexSkill)
    {
        skillIndex = indexSkill;
        // The hero's material is read before the dash swaps in the glow material, so SkillPass2
        // can put it back.
        standardMaterial = heroAttributesController.heroRenderer[0].material;
        heroAnimation.CrossFade(ACTIVATE);
        heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
        glowWeapon.enabled = true;
        glowAnimation.Play(ACTIVATE);
        isUsed = true;
        if(!uLink.Network.isClient) SkillPass1Server();
    }

    private void SkillPass1Server()
    {
        Vector3 chosen = skillPosition.transform.position;
        // Example: hero at the origin, chosen point (10,0,0) and distance 6 give (6,0,0). A point
        // within range is kept as is.
        Vector3 point = heroTransform.position + Vector3.ClampMagnitude(chosen - heroTransform.position, distance);
        transform.position = point;
        uLink.NetworkView.Get(this).RPC("RSChargePosition", uLink.RPCMode.Others, point);
        SetChargePosition(point);
    }

    public void SetChargePosition(Vector3 hit)
    {
        heroColider.enabled = false;
        foreach(Renderer r in heroAttributesController.heroRenderer) r.material = glowWeapon.material;
        foreach(Transform t in chargeEffect) t.gameObject.SetActive(true);
        heroTransform.LookAt(hit);
        // oncompletetarget sends Charged to this object, not to the hero being moved.
        iTween.MoveTo(hero, iTween.Hash("position", hit, "time", heroAnimation[ACTIVATE].length, "easeType", iTween.EaseType.linear, "oncomplete", "Charged", "oncompletetarget", gameObject));
    }

    public void Charged()
    {
        didCharge = true;
        heroColider.enabled = true;
        explosion.position = heroTransform.position;
        explosion.gameObject.SetActive(true);
        if(!uLink.Network.isClient)
            foreach(NetSkillEffect effect in skillEffects) effect.ApplyEffectCurrent();
        // The later stages are timed from the moment of arrival, because dash length comes from
        // the tween, not from Update.
        timeToPass2 = timeToSkill + glowAnimation[DEACTIVATE].length;
        timeToPass3 = timeToPass2 + heroAnimation[DEACTIVATE].length;
    }

    private void SkillPass2()
    {
        didPass2 = true;
        foreach(Renderer r in heroAttributesController.heroRenderer) r.material = standardMaterial;
        foreach(Transform t in chargeEffect) t.gameObject.SetActive(false);
        glowAnimation.Play(DEACTIVATE);
        heroAnimation.CrossFade(DEACTIVATE);
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", timeToPass3 - timeToPass2, "onupdate", "UpdateAlpha"));
    }

    private void UpdateAlpha(float newAlpha)
    {
        Color c = glowWeapon.material.color;
        c.a = newAlpha;
        glowWeapon.material.color = c;
    }

    private void Update()
    {
        if(!isUsed) return;
        timeToSkill += Time.deltaTime;
        // The didCharge guard matters because timeToPass2 only holds a real time once Charged has
        // set it.
        if(didCharge && !didPass2 && timeToSkill >= timeToPass2) SkillPass2();
        if(didPass2 && !didPass3 && timeToSkill >= timeToPass3) Finished();
    }

    private void Finished()
    {
        didPass3 = true;
        skill.SetFinishedSkill();
    }

    private void ResetScript()
    {
        // The glow goes back to opaque after the last fade so the next activation shows it fully.
        UpdateAlpha(1);
        glowWeapon.enabled = false;
        explosion.gameObject.SetActive(false);
        isUsed = didCharge = didPass2 = didPass3 = false;
        timeToSkill = 0;
    }
}
