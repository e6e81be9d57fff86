/*
 * Sends a storm from the hero to this object and heals the hero while it stays inside. After the
 * cast clip, SkillPass2 tweens the storm there over the clip length. On arrival, SkillPass3 shows
 * the explosion and applies every effect not marked CasterOnly on non-client peers. While
 * SetTarget reports the hero inside, the CasterOnly effects are applied each second. When
 * timeToFinish[level] has passed since pass 2, the storm shrinks to nothing over the clip length,
 * and completion follows one clip length later.
 */
using UnityEngine;

public class NetSQStorm : MonoBehaviour
{
	private GameObject hero;

	private float timeToSkill;

	private bool isUsed;

	private NetSkill skill;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;

	private bool didEffect;

	private bool didEffect2;

	private bool didEffect3;

	private GameObject explosion;

	public float[] timeToFinish;

	public float[] cooldown;

	private int skillIndex;

	private NetAttributesController heroAttributesController;

	private Transform myTransform;

	private Animation heroAnimation;

	public Transform stormEffect;

	private float timeToHealth;

	private bool heroInStorm;

	private float fSkillPassDuration;

	/// <summary>
	/// SkillPass2 and SkillPass4 have no case in Update, because iTween callbacks move the state on
	/// from there.
	/// </summary>
	private NetSQStorm.SkillPass currentPass;

	private float timeActivated;

	private float timeSkillPass2;

	private float timeSkillPass5;
	
	private bool bStarted;

	private enum SkillPass
	{
		Activated,
		SkillPass2,
		SkillPass3,
		SkillPass4,
		SkillPass5
	}

	public NetSQStorm()
	{
	}

	private void StartMe()
	{
		if(bStarted) return;
		bStarted = true;
		myTransform = transform;
		skill = GetComponent<NetSkill>();
		hero = skill.hero;
		heroAnimation = hero.GetComponentInChildren<Animation>();
		heroAttributesController = skill.heroAttributes;
		explosion = myTransform.Find("Explosion").gameObject;
		fSkillPassDuration = heroAnimation["Activate"].length;
	}
	
	public void ActivateSkill(int indexSkill)
	{
		skillIndex = indexSkill;
		heroAnimation.CrossFade("Activate");
		heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
		timeActivated = Time.time;
		currentPass = SkillPass.Activated;
		isUsed = true;
	}

	public void SkillPass2()
	{
		currentPass = SkillPass.SkillPass2;
		timeSkillPass2 = Time.time;
		stormEffect.position = hero.transform.position;
		stormEffect.gameObject.SetActive(true);
		// SkillPass3 runs from this tween's oncomplete when the storm reaches this object.
		iTween.ValueTo(gameObject, iTween.Hash("from", hero.transform.position, "to", myTransform.position, "time", fSkillPassDuration, "onupdate", "UpdatePosition", "oncomplete", "SkillPass3"));
	}

	private void UpdatePosition(Vector3 newPosition)
	{
		stormEffect.position = newPosition;
	}

	private void SkillPass3()
	{
		currentPass = SkillPass.SkillPass3;
		explosion.transform.position = myTransform.position;
		explosion.SetActive(true);
		if(uLink.Network.isClient) return;
		foreach(NetSkillEffect effect in GetComponentsInChildren<NetSkillEffect>())
			if(effect.targetType != NetSkillEffect.typeTarget.CasterOnly) effect.ApplyEffectCurrent();
	}

	private void ToFinish()
	{
		currentPass = SkillPass.SkillPass4;
		// oncompletetarget sends SkillPass5 to this object, not to the storm being scaled.
		iTween.ScaleTo(stormEffect.gameObject, iTween.Hash("scale", Vector3.zero, "time", fSkillPassDuration, "oncomplete", "SkillPass5", "oncompletetarget", gameObject));
	}

	private void SkillPass4()
	{
		timeToHealth = 0;
		if(uLink.Network.isClient) return;
		foreach(NetSkillEffect effect in GetComponentsInChildren<NetSkillEffect>())
			if(effect.targetType == NetSkillEffect.typeTarget.CasterOnly) effect.ApplyEffectCurrent();
	}

	private void SkillPass5()
	{
		currentPass = SkillPass.SkillPass5;
		timeSkillPass5 = Time.time;
		stormEffect.gameObject.SetActive(false);
		explosion.SetActive(false);
	}

	private void Update()
	{
		if(!isUsed) return;
		switch(currentPass)
		{
		case SkillPass.Activated:
			if(Time.time - timeActivated >= fSkillPassDuration) SkillPass2();
			break;
		case SkillPass.SkillPass3:
			if(heroInStorm)
			{
				timeToHealth += Time.deltaTime;
				// SkillPass4 zeroes the timer, so the caster effects repeat every second while the
				// hero stays in the storm.
				if(timeToHealth >= 1) SkillPass4();
			}
			// The finish time counts from pass 2, travel included. Example: a 1 s clip and
			// timeToFinish 5 give arrival at +1 s, shrinking at +5 s, hiding at +6 s and
			// completion at +7 s.
			if(Time.time - timeSkillPass2 >= timeToFinish[skillIndex]) ToFinish();
			break;
		case SkillPass.SkillPass5:
			if(Time.time - timeSkillPass5 >= fSkillPassDuration) skill.SetFinishedSkill();
			break;
		}
	}
	
	private void ResetScript()
	{
		// The storm was shrunk to zero, so its scale is restored for the next cast.
		stormEffect.localScale = Vector3.one;
		stormEffect.gameObject.SetActive(false);
		explosion.SetActive(false);
		isUsed = false;
		currentPass = SkillPass.Activated;
	}

	public void SetTarget(Transform agent)
	{
		// Only the hero is tracked. Entering restarts the one-second wait before the next heal.
		if(agent.gameObject != hero) return;
		heroInStorm = true;
		timeToHealth = 0;
	}

	public void UnsetTarget(Transform agent)
	{
		if(agent.gameObject == hero) heroInStorm = false;
	}
}
