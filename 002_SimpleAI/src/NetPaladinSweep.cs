/*
 * Plays a quick sweep skill. At 0.1 s after activation, every trail under the hero and this
 * object's renderer turn on and the sound plays. At 0.4 s the effect is applied on non-client
 * peers and completion is reported in the same frame.
 */
using UnityEngine;

public class NetPaladinSweep : MonoBehaviour
{
	private const string ACTIVATE = "Activate";

	private GameObject hero;

	private NetSkill skill;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;

	public TrailRenderer[] trails;

	private Renderer FX;

	public float[] cooldown;

	private NetAttributesController heroAttributesController;

	private Transform myTransform;

	private Animation heroAnimation;

	private TrailRenderer[] trailRenderer;

	private bool bStarted;

	private bool isUsed;

	private float timeToSkill;

	private float timeToPass1;

	private bool didPass1;

	private float timeToPass2;

	private bool didPass2;

	public NetPaladinSweep()
	{
	}

	private void StartMe()
	{
		skill = GetComponent<NetSkill>();
		hero = skill.hero;
		heroAttributesController = hero.GetComponent<NetAttributesController>();
		FX = renderer;
		// The trails are collected from the whole hero hierarchy, so every trail renderer under
		// the hero is turned on and off, not only this skill's own.
		trailRenderer = hero.GetComponentsInChildren<TrailRenderer>();
		timeToPass1 = 0.1f;
		timeToPass2 = 0.4f;
		bStarted = true;
	}

	public void ActivateSkill(int indexSkill)
	{
		if(!bStarted) StartMe();
		heroAttributesController.SetCooldown(skill.indexSkill, cooldown[indexSkill]);
		timeToSkill = 0;
		isUsed = true;
	}

	public void SkillPass1()
	{
		didPass1 = true;
		foreach(TrailRenderer trail in trailRenderer) trail.enabled = true;
		FX.enabled = true;
		PlaySound();
	}

	private void PlaySound()
	{
		audio.Play();
	}

	private void SkillPass2()
	{
		didPass2 = true;
		// Only non-client peers apply the effect, and every peer reports completion.
		if(!uLink.Network.isClient) skill.ApplyEffectCurrent();
		skill.SetFinishedSkill();
	}

	private void Update()
	{
		if(!isUsed) return;
		timeToSkill += Time.deltaTime;
		if(!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
		if(!didPass2 && timeToSkill >= timeToPass2) SkillPass2();
	}

	private void ResetScript()
	{
		// Hides the trails and renderer and clears the flags for the next activation.
		foreach(TrailRenderer trail in trailRenderer) trail.enabled = false;
		FX.enabled = false;
		isUsed = didPass1 = didPass2 = false;
	}
}
