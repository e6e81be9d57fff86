/*
 * Plays a short sparkle skill. When the cast clip ends, sparkles appear at the hero and the sound
 * plays, and non-client peers apply both the current effect and the buff. After duration[level]
 * the end clip plays while the sparkles fade over its length. The tween's oncomplete then reports
 * completion.
 */
using UnityEngine;

public class NetRedStormPushThrough : MonoBehaviour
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

	public float[] duration;

	private int skillIndex;

	private float timeToSkill;

	private float timeToPass1;

	private bool didPass1;
	
	private float timeToPass2;

	private bool didPass2;
	
	private Renderer[] effects;

	private Transform sparkle;

	private bool bStarted;
	
	private bool isUsed;

	public NetRedStormPushThrough()
	{
	}

	private void StartMe()
	{
		if(bStarted) return;
		bStarted = true;
		skill = GetComponent<NetSkill>();
		hero = skill.hero;
		heroAnimation = hero.GetComponentInChildren<Animation>();
		heroAttributesController = skill.heroAttributes;
		sparkle = transform.Find("Sparkle");
		effects = sparkle.GetComponentsInChildren<Renderer>();
		timeToPass1 = heroAnimation[ACTIVATE].length;
	}
	
	public void ActivateSkill(int indexSkill)
	{
		skillIndex = indexSkill;
		heroAnimation.CrossFade(ACTIVATE);
		heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
		// Example: a 0.8 s cast and duration 3 start the fade at 3.8 s.
		timeToPass2 = timeToPass1 + duration[skillIndex];
		isUsed = true;
	}

	private void Update()
	{
		if(!isUsed) return;
		timeToSkill += Time.deltaTime;
		if(!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
		if(!didPass2 && timeToSkill >= timeToPass2) FinishedSkill();
	}

	private void SkillPass1()
	{
		didPass1 = true;
		sparkle.position = hero.transform.position;
		sparkle.gameObject.SetActive(true);
		foreach(Renderer r in effects) r.enabled = true;
		PlaySound();
		// Clients stop here, after the visuals and sound.
		if(uLink.Network.isClient) return;
		skill.ApplyEffectCurrent();
		skill.ApplyEffectBuff();
	}

	private void PlaySound()
	{
		audio.Play();
	}

	private void UpdateAlpha(float newAlpha)
	{
		foreach(Renderer r in effects)
		{
			Color c = r.material.color;
			c.a = newAlpha;
			r.material.color = c;
		}
	}

	private void FinishedSkill()
	{
		didPass2 = true;
		heroAnimation.CrossFade(DEACTIVATE);
		// Completion comes from iTween's oncomplete when the fade ends, not from Update.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", heroAnimation[DEACTIVATE].length, "onupdate", "UpdateAlpha", "oncomplete", "Finished"));
	}

	private void Finished()
	{
		skill.SetFinishedSkill();
	}
	
	private void ResetScript()
	{
		// The sparkles were faded to transparent, so alpha goes back to 1 before they are hidden.
		UpdateAlpha(1);
		foreach(Renderer r in effects) r.enabled = false;
		sparkle.gameObject.SetActive(false);
		isUsed = didPass1 = didPass2 = false;
		timeToSkill = 0;
	}
}
