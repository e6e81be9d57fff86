/*
 * Buffs skill.target while bird effects follow a tracked set of heroes. SetTarget and UnsetTarget
 * keep lstHeroes free of duplicates and create it if needed. When the cast clip ends, an explosion
 * plays at the hero with the first effect material. After the explosion clip, SkillPass2 applies
 * the buff on non-client peers and shows one FX transform per tracked hero, and Update keeps each
 * one on its hero. Debuff, invoked after buffDuration[level], swaps the material, plays the end
 * clips, removes the buff on non-client peers, hides the birds and reports completion.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetPhoenixFlameOfHope : MonoBehaviour
{
	private const string ACTIVATE = "Activate";

	private const string DEACTIVATE = "Deactivate";

	private const string MAIN_TEX = "_MainTex";

	private const string DEBUFF = "Debuff";

	private GameObject hero;

	private Transform heroTransform;

	private Animation heroAnimation;

	private NetAttributesController heroAttributesController;

	private Material standardTexture;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;

	private NetSkill skill;

	private int skillIndex;

	private int fxIndex;

	private Transform myTransform;

	private List<Transform> lstHeroes;

	public Animation explosion;

	public float[] cooldown;

	public float[] buffDuration;

	private Transform effect;

	public Material[] effectTexture;

	public List<Transform> FXTargets;

	public List<Transform> FX2Targets;

	public bool bStarted;

	private float timeToPass1;

	private bool didPass1;

	private float timeToPass2;

	private bool didPass2;

	private bool didDebuff;

	private bool isUsed;

	private float timeToSkill;

	private NetAttributesController affectedAtt;

	public NetPhoenixFlameOfHope()
	{
	}

	private void Update()
	{
		if(!isUsed) return;
		timeToSkill += Time.deltaTime;
		if(!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
		if(!didPass2 && timeToSkill >= timeToPass2) SkillPass2();
		// FX transforms are paired with heroes by index, up to the shorter list. Example: with 3
		// tracked heroes and 2 FX targets, only the first two heroes get a bird.
		for(int i = 0; didPass2 && i < lstHeroes.Count && i < FXTargets.Count; i++)
			FXTargets[i].position = lstHeroes[i].position;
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
		effect = explosion.transform;
		// The explosion's starting material is kept so ResetScript can put it back after the
		// effect materials were swapped in.
		standardTexture = effect.renderer.material;
		timeToPass1 = heroAnimation[ACTIVATE].length;
		// Pass 2 waits for the cast clip plus the explosion's own clip. Example: 1.0 s and 0.6 s
		// put the buff at 1.6 s.
		timeToPass2 = timeToPass1 + explosion[ACTIVATE].length;
		// The list may already exist from an earlier SetTargetClient call, so it is created only
		// when still null.
		if(lstHeroes == null) lstHeroes = new List<Transform>();
	}

	public void ActivateSkill(int indexSkill)
	{
		StartMe();
		skillIndex = indexSkill;
		heroAnimation.CrossFade(ACTIVATE);
		heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
		isUsed = true;
	}

	public void SkillPass1()
	{
		didPass1 = true;
		effect.position = heroTransform.position;
		fxIndex = 0;
		effect.renderer.material = effectTexture[fxIndex];
		explosion.Play(ACTIVATE);
	}

	private void SkillPass2()
	{
		didPass2 = true;
		affectedAtt = skill.target.GetComponent<NetAttributesController>();
		if(!uLink.Network.isClient) skill.ApplyEffectBuffAgent(affectedAtt.gameObject);
		for(int i = 0; i < lstHeroes.Count && i < FXTargets.Count; i++) FXTargets[i].gameObject.SetActive(true);
		// Invoke uses the method name. The buff lasts the per-level duration before Debuff runs.
		Invoke(DEBUFF, buffDuration[skillIndex]);
	}

	public void SetTarget(Transform targ)
	{
		SetTargetClient(targ);
	}

	public void UnsetTarget(Transform targ)
	{
		UnsetTargetClient(targ);
	}

	public void SetTargetClient(Transform targ)
	{
		// StartMe runs here as well, so targets that arrive before the first activation still have
		// a list to go into.
		StartMe();
		if(!lstHeroes.Contains(targ)) lstHeroes.Add(targ);
	}

	public void UnsetTargetClient(Transform targ)
	{
		StartMe();
		lstHeroes.Remove(targ);
	}

	public void Debuff()
	{
		// didDebuff makes the removal and completion run once per activation until ResetScript
		// clears it.
		if(didDebuff) return;
		didDebuff = true;
		fxIndex = 1;
		effect.renderer.material = effectTexture[fxIndex];
		explosion.Play(DEACTIVATE);
		if(!uLink.Network.isClient) skill.RemoveBuff(affectedAtt.gameObject);
		DeactiveBirds();
		heroAnimation.CrossFade(DEACTIVATE);
		skill.SetFinishedSkill();
	}

	public void DeactiveBirds()
	{
		foreach(Transform t in FXTargets) t.gameObject.SetActive(false);
	}

	private void ResetScript()
	{
		isUsed = didPass1 = didPass2 = didDebuff = false;
		timeToSkill = 0;
		// The Unity null check on effect skips the material restore if StartMe never ran.
		if(effect) effect.renderer.material = standardTexture;
	}
}
