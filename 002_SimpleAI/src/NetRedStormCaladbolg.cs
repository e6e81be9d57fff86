/*
 * Slows the hero during a weapon wave that damages repeatedly. ActivateSkill lowers speed to a
 * level factor, never below minSpeed, and sets the per-level damage from the hero's damage. When
 * the cast clip ends, the trail, glow and wave turn on, and the wave tracks this object while the
 * damage effect fires on non-client peers every updateTick. The glow grows to scaleFactor over the
 * wave phase. After skill.waveDuration the wave stops and the glow fades during the end clip, then
 * speed is restored and completion is reported.
 */
using UnityEngine;

public class NetRedStormCaladbolg : MonoBehaviour
{
    private const string ACTIVATE = "Activate";

    private const string DEACTIVATE = "Deactivate";

    private GameObject hero;

    private Animation heroAnimation;

    private NetAttributesController heroAttributesController;

    private NetSkill skill;

    private NetSkillPosition skillPosition;

    private NetSkillTargets skillTargets;

    public float[] cooldown;

    private int skillIndex;

    private Transform myTransform;

    private float timeToSkill;

    private float timeToPass1;

    private bool didPass1;

    private float timeToPass2;

    private bool didPass2;

    private float timeToPass3;

    private bool didPass3;

    private bool isUsed;

    private float originalSpeed;

    private bool isMoving;

    private float updateTimer;

    public float[] scaleFactor;

    public float[] speedFactor;

    public float[] minSpeed;

    public float updateTick;

    public float[] damageMultiplier;

    public float[] constDamage;

    private TrailRenderer trail;

    private GameObject glowWeapon;

    public NetSkillEffect damageEffect;

    public Transform wave;

    private bool bStarted;

    public NetRedStormCaladbolg()
    {
    }

    private void Start()
    {
        myTransform = transform;
    }

    private void StartMe()
    {
        if(bStarted) return;
        bStarted = true;
        skill = GetComponent<NetSkill>();
        hero = skill.hero;
        heroAnimation = hero.GetComponentInChildren<Animation>();
        heroAttributesController = skill.heroAttributes;
        trail = hero.GetComponentInChildren<TrailRenderer>();
        glowWeapon = transform.Find("GlowWeapon").gameObject;
        timeToPass1 = heroAnimation[ACTIVATE].length;
    }

    public void ActivateSkill(int indexSkill)
    {
        skillIndex = indexSkill;
        heroAnimation.CrossFade(ACTIVATE);
        heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
        // The pre-skill speed is kept here so that Finished can restore it.
        originalSpeed = heroAttributesController.movement;
        // Example: movement 6, speedFactor 0.5 and minSpeed 4 give max(4, 3) = 4.
        heroAttributesController.movement = Mathf.Max(minSpeed[skillIndex], originalSpeed * speedFactor[skillIndex]);
        heroAttributesController.RefreshMovement();
        // Damage is written as a negative health value. Example: damage 50, multiplier 1.5 and
        // constDamage 20 give -95.
        damageEffect.effectHealthValue[skillIndex] = -(heroAttributesController.damage * damageMultiplier[skillIndex] + constDamage[skillIndex]);
        timeToPass2 = timeToPass1 + skill.waveDuration;
        // The wave phase lasts waveDuration, and the fade phase lasts the hero's end clip.
        timeToPass3 = timeToPass2 + heroAnimation[DEACTIVATE].length;
        isUsed = true;
    }

    private void SkillPass1()
    {
        didPass1 = true;
        isMoving = true;
        // The tick timer starts full, and SkillPass1 runs inside Update just before the moving
        // block, so the first damage lands in the same frame.
        updateTimer = updateTick;
        trail.enabled = true;
        glowWeapon.SetActive(true);
        wave.gameObject.SetActive(true);
        // The glow grows over the whole wave phase and reaches full size as the wave ends.
        iTween.ScaleTo(glowWeapon, iTween.Hash("scale", Vector3.one * scaleFactor[skillIndex], "time", timeToPass2 - timeToPass1));
    }

    private void SkillPass2()
    {
        didPass2 = true;
        isMoving = false;
        heroAnimation.CrossFade(DEACTIVATE);
        // The glow fades over the end clip, ending when Finished runs.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", timeToPass3 - timeToPass2, "onupdate", "UpdateAlpha"));
    }

    private void UpdateAlpha(float newAlpha)
    {
        foreach(Renderer r in glowWeapon.GetComponentsInChildren<Renderer>())
        {
            Color c = r.material.color;
            c.a = newAlpha;
            r.material.color = c;
        }
    }

    private void Update()
    {
        if(!isUsed) return;
        timeToSkill += Time.deltaTime;
        if(!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
        if(isMoving)
        {
            wave.position = myTransform.position;
            updateTimer += Time.deltaTime;
            if(updateTimer >= updateTick)
            {
                updateTimer = 0;
                if(!uLink.Network.isClient) damageEffect.ApplyEffectCurrent();
            }
        }
        if(!didPass2 && timeToSkill >= timeToPass2) SkillPass2();
        if(!didPass3 && timeToSkill >= timeToPass3) Finished();
    }

    private void SetTarget(Transform target)
    {
        // Moves the wave onto the given transform. Update puts it back on this object on the next
        // frame while the wave is moving.
        wave.position = target.position;
    }

    private void Finished()
    {
        didPass3 = true;
        heroAttributesController.movement = originalSpeed;
        heroAttributesController.RefreshMovement();
        skill.SetFinishedSkill();
    }
	
	private void ResetScript()
	{
        trail.enabled = false;
        // Undoes the growth and the fade so the glow starts small and opaque next time.
        glowWeapon.transform.localScale = Vector3.one;
        UpdateAlpha(1);
        glowWeapon.SetActive(false);
        wave.gameObject.SetActive(false);
        isUsed = isMoving = didPass1 = didPass2 = didPass3 = false;
        timeToSkill = 0;
	}
}
