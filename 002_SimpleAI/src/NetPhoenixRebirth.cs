/*
 * Turns the hero into an egg for a set time, then hatches it. When the cast clip ends, a fireball
 * and the first explosion play at the hero, and non-client peers apply the current effect. After
 * the fireball clip, the hero's renderers hide, the egg appears, the second explosion plays and a
 * buff goes on the hero. After buffDuration, the egg-hit clip plays, the hero reappears with an
 * effect material, and non-client peers remove the buff and apply another effect. A yellow phoenix
 * and the third explosion follow, and after that clip the original material returns and completion
 * is reported. The last two stages are chained with Invoke, not polled by Update.
 */
using UnityEngine;

public class NetPhoenixRebirth : MonoBehaviour
{
	private const string ACTIVATE = "Activate";

	private const string DEACTIVATE = "Deactivate";

	private const string DEBUFF = "Debuff";

	private GameObject hero;

	private Transform heroTransform;

	private Animation heroAnimation;

	private NetAttributesController heroAttributesController;

	public float[] cooldown;

	private Material standardMaterial;

	public float buffDuration;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;

	private bool didIt;

	private NetSkill skill;

	private int skillIndex;

	private Transform myTransform;

	private Transform yellowPhoenix;

	private bool isEgg;

	private Transform effect;

	public Material[] effectMaterial;

	private Animation fireUp;

	private Animation explosion1;

	private Animation explosion2;

	private Animation explosion3;

	private Transform rebirthFireBall;

	private Animation rebirthEggHit;

	private GameObject rebirthEgg;

	private float timerCounter;

	private SkillEffectManager effectManager;

	private float effectFrequency;

	private float effectFrequencyTimer;

	private bool bStarted;
	private bool isUsed;

	private float timeToSkill;

	private float timeToPass1;

	private bool didPass1;

	private float timeToPass3;

	private bool didPass3;

	private float timeToPass4;

	private bool didPass4;

	public NetPhoenixRebirth()
	{
	}

	private void StartMe()
	{
		if(bStarted) return;
		bStarted = true;
		myTransform = transform;
		skill = GetComponent<NetSkill>();
		hero = skill.hero;
		heroTransform = hero.transform;
		heroAnimation = hero.GetComponentInChildren<Animation>();
		heroAttributesController = skill.heroAttributes;
		effectManager = GetComponentInChildren<SkillEffectManager>();
		yellowPhoenix = myTransform.Find("YellowPhoenix");
		effect = myTransform.Find("Effect");
		explosion1 = effect.Find("Explosion1").animation;
		explosion2 = effect.Find("Explosion2").animation;
		explosion3 = effect.Find("Explosion3").animation;
		rebirthFireBall = myTransform.Find("RebirthFireBall");
		fireUp = rebirthFireBall.animation;
		rebirthEgg = myTransform.Find("RebirthEgg").gameObject;
		rebirthEggHit = rebirthEgg.animation;
		// The timeline is built from clip lengths plus buffDuration. Example: a 1.0 s cast, a 0.8
		// s fireball and buffDuration 5 put pass 1 at 1.0, pass 3 at 1.8 and pass 4 at 6.8.
		timeToPass1 = heroAnimation[ACTIVATE].length;
		timeToPass3 = timeToPass1 + fireUp[ACTIVATE].length;
		timeToPass4 = timeToPass3 + buffDuration;
	}

	public void ActivateSkill(int indexSkill)
	{
		StartMe();
		skillIndex = indexSkill;
		// The first hero renderer's material is taken at each activation, and SkillPass6 gives
		// this one material back to every hero renderer.
		standardMaterial = heroAttributesController.heroRenderer[0].material;
		heroAnimation.CrossFade(ACTIVATE);
		heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
		isUsed = true;
	}

	private void Update()
	{
		if(!isUsed) return;
		timeToSkill += Time.deltaTime;
		if(!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
		if(!didPass3 && timeToSkill >= timeToPass3) SkillPass3();
		if(!didPass4 && timeToSkill >= timeToPass4) SkillPass4();
	}

	public void SkillPass1()
	{
		didPass1 = true;
		effect.position = rebirthFireBall.position = heroTransform.position;
		rebirthFireBall.gameObject.SetActive(true);
		fireUp.Play(ACTIVATE);
		explosion1.Play(ACTIVATE);
		if(!uLink.Network.isClient) skill.ApplyEffectCurrent();
	}

	public void SkillPass3()
	{
		didPass3 = true;
		isEgg = true;
		rebirthFireBall.gameObject.SetActive(false);
		heroAttributesController.ActiveHeroRenderer(false);
		rebirthEgg.transform.position = heroTransform.position;
		rebirthEgg.SetActive(true);
		explosion2.Play(ACTIVATE);
		if(!uLink.Network.isClient) effectManager.ApplyEffectBuffAgent(hero);
	}

	public void SkillPass4()
	{
		didPass4 = true;
		isEgg = false;
		rebirthEggHit.Play(ACTIVATE);
		heroAttributesController.ActiveHeroRenderer(true);
		// Every hero renderer gets the first effect material while the phoenix effect plays.
		foreach(Renderer r in heroAttributesController.heroRenderer) r.material = effectMaterial[0];
		// DisableHit hides the egg once its hit clip has finished.
		Invoke("DisableHit", rebirthEggHit[ACTIVATE].length);
		if(!uLink.Network.isClient){
			// The egg buff is removed before the hatch effect is applied to the hero.
			effectManager.RemoveBuff(hero);
			effectManager.ApplyEffectCurrentAgent(hero);
		}
		SkillPass5();
	}

	public void SkillPass5()
	{
		yellowPhoenix.position = heroTransform.position;
		yellowPhoenix.gameObject.SetActive(true);
		explosion3.Play(ACTIVATE);
		// Completion waits for the third explosion clip through SkillPass6.
		Invoke("SkillPass6", explosion3[ACTIVATE].length);
	}

	public void SkillPass6()
	{
		yellowPhoenix.gameObject.SetActive(false);
		foreach(Renderer r in heroAttributesController.heroRenderer) r.material = standardMaterial;
		Finished();
	}

	private void Finished()
	{
		heroAnimation.CrossFade(DEACTIVATE);
		skill.SetFinishedSkill();
	}

	private void DisableHit()
	{
		rebirthEggHit.Stop();
		rebirthEgg.SetActive(false);
	}

	private void ResetScript()
	{
		// Clears the polled stage flags. SkillPass5 and SkillPass6 have no flags because they are
		// chained with Invoke.
		isUsed = isEgg = didPass1 = didPass3 = didPass4 = false;
		timeToSkill = 0;
	}
}
