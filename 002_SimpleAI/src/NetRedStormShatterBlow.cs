/*
 * Plays a ground slam. ActivateSkill makes the weapon glow and, on non-client peers, buffs the
 * hero. At half the cast clip the sound plays. At its end the slam objects are detached at the
 * hero's position, the explosion, dust, crack and rocks show, and non-client peers apply the area
 * effect. After the crack clip, crack and rocks fade over the hero's end clip, then hide. The end
 * clip plays, the self buff is removed on non-client peers and completion is reported.
 */
using UnityEngine;

public class NetRedStormShatterBlow : MonoBehaviour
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

	private float timeToSkill;

	private float timeToSound;

	private bool didSound;

	private float timeToPass1;

	private bool didPass1;

	private float timeToPass2;

	private bool didPass2;
	
	private bool isUsed;
	
    private Renderer glowWeapon;
	
    private Animation glowAnimation;
	
	private Transform heroGraphics;
	
	private Transform ultimateObject;
	
	private Transform explosion;
	
	private Renderer crack;
	
	private Animation crackAnimation;
	
	private Renderer[] rocks;
	
	private Animation[] rocksAnimation;
	
	private Transform dust;
	
	public NetSkillEffect selfEffect;
	
	private float selfeffetValue;

	private bool bStarted;
	
	public NetRedStormShatterBlow()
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
		glowWeapon = transform.Find("GlowWeapon").renderer;
		glowAnimation = glowWeapon.animation;
		ultimateObject = transform.Find("Ultimate");
		explosion = ultimateObject.Find("Explosion");
		crack = ultimateObject.Find("Crack").renderer;
		crackAnimation = crack.animation;
		rocks = ultimateObject.Find("Rocks").GetComponentsInChildren<Renderer>();
		// The renderers and animations under Rocks are gathered separately, so every rock piece is
		// shown and played together.
		rocksAnimation = ultimateObject.Find("Rocks").GetComponentsInChildren<Animation>();
		dust = ultimateObject.Find("Dust");
		// Example: a 1.0 s cast clip and a 0.6 s crack clip give the sound at 0.5 s, the slam at
		// 1.0 s and the fade at 1.6 s.
		timeToSound = heroAnimation[ACTIVATE].length / 2;
		timeToPass1 = heroAnimation[ACTIVATE].length;
		timeToPass2 = timeToPass1 + crackAnimation[ACTIVATE].length;
	}
	
	public void ActivateSkill(int indexSkill)
	{
		skillIndex = indexSkill;
		heroAnimation.CrossFade(ACTIVATE);
		heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
		glowWeapon.enabled = true;
		glowAnimation.Play(ACTIVATE);
		if(!uLink.Network.isClient) selfEffect.ApplyEffectBuffAgent(hero);
		isUsed = true;
	}

	private void Update()
	{
		if(!isUsed) return;
		timeToSkill += Time.deltaTime;
		if(!didSound && timeToSkill >= timeToSound) PlaySound();
		if(!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
		if(!didPass2 && timeToSkill >= timeToPass2)
		{
			didPass2 = true;
			// RemoveRocks runs from the fade's oncomplete and continues the chain to Finished.
			iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", heroAnimation[DEACTIVATE].length, "onupdate", "UpdateAlpha", "oncomplete", "RemoveRocks"));
		}
	}

	private void PlaySound()
	{
		didSound = true;
		audio.Play();
	}

	private void SkillPass1()
	{
		didPass1 = true;
		// Detached from this object, the crack stays at the impact point. ResetScript puts it back
		// under this object.
		ultimateObject.parent = null;
		ultimateObject.position = heroTransform.position;
		ultimateObject.gameObject.SetActive(true);
		explosion.gameObject.SetActive(true);
		dust.gameObject.SetActive(true);
		CrackFloor();
		if(!uLink.Network.isClient) skill.ApplyEffectCurrent();
	}

	private void CrackFloor()
	{
		crack.enabled = true;
		crackAnimation.Play(ACTIVATE);
		foreach(Renderer r in rocks) r.enabled = true;
		foreach(Animation a in rocksAnimation) a.Play(ACTIVATE);
	}

	private void UpdateAlpha(float newAlpha)
	{
		Color c = crack.material.color;
		c.a = newAlpha;
		crack.material.color = c;
		// The rocks get the crack's whole colour, RGB included, not just its alpha.
		foreach(Renderer r in rocks) r.material.color = c;
	}

	private void RemoveRocks()
	{
		crack.enabled = false;
		foreach(Renderer r in rocks) r.enabled = false;
		Finished();
	}

	private void Finished()
	{
		heroAnimation.CrossFade(DEACTIVATE);
		// The buff applied at activation is removed only on non-client peers.
		if(!uLink.Network.isClient) selfEffect.RemoveBuff(hero);
		skill.SetFinishedSkill();
	}

	private void ResetScript()
	{
		UpdateAlpha(1);
		glowWeapon.enabled = false;
		explosion.gameObject.SetActive(false);
		dust.gameObject.SetActive(false);
		// Puts the slam objects back under this object so they follow it again until the next
		// slam.
		ultimateObject.parent = transform;
		ultimateObject.gameObject.SetActive(false);
		isUsed = didSound = didPass1 = didPass2 = false;
		timeToSkill = 0;
	}
}
