/*
 * Curses the opponent through a state enum timed with Time.time stamps, not summed deltas. While
 * casting, the hero turns toward the target. SkillPass1 sends a sphere from the hero to the target
 * over 0.5 s. SkillPass2 places the curse effects on the target, applies the buff on non-client
 * peers and starts a damage tick every second. At timeToEffect1 and timeToEffect2 after pass 2,
 * the curse sphere and cylinder fade in. At timeToFinish[level] the damage stops and both fade
 * out, and 0.5 s later completion is reported.
 */
using UnityEngine;

public class NetSQCurse : MonoBehaviour
{
	private GameObject hero;

	private float timeToSkill;

	private bool isUsed;

	private NetSkill skill;

	private NetSkillPosition skillPosition;

	private NetSkillTargets skillTargets;

	private bool didEffect1;

	private bool didEffect2;

	private bool didEffect3;

	private GameObject explosion;

	private GameObject explosion2;

	public float[] timeToFinish;

	public float timeToEffect1;

	public float timeToEffect2;

	public float[] cooldown;

	private int skillIndex;

	private bool finishLookAt;

	private NetAttributesController heroAttributesController;

	private Transform myTransform;

	private Animation heroAnimation;

	private TrailRenderer[] trailRenderer;

	public Transform FXTargets;

	private Transform target;

	private Transform cilindro;

	private Transform esfera;

	private Transform plane_cursedown1;

	private Transform plane_cursedown2;

	private GameObject sphere_curse;

	private GameObject cilindro_cursefinish1;

	private GameObject cilindro_cursefinish2;

	private bool doDamage;

	private float timeToDamage;

	private float fSkillPassDuration;

	private float fCastingDuration;

	/// <summary>
	/// Says which stage Update is waiting to leave. Each stage is time-stamped as it is entered.
	/// </summary>
	private NetSQCurse.SkillPass currentPass;

	private float timeActivated;

	private float timeSkillPass1;

	private float timeSkillPass2;

	private float timeSkillPass6;

	private bool completedCurse;
	
	private bool bStarted;

	private enum SkillPass
	{
		Activated,
		SkillPass1,
		SkillPass2,
		SkillPass3,
		SkillPass4,
		SkillPass5,
		SkillPass6
	}

	public NetSQCurse()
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
		trailRenderer = hero.GetComponentsInChildren<TrailRenderer>();
		explosion = myTransform.Find("Explosion").gameObject;
		explosion2 = myTransform.Find("Explosion2").gameObject;
		esfera = myTransform.Find("Esfera");
		cilindro = FXTargets.Find("Cilindro");
		sphere_curse = FXTargets.Find("Sphere_Curse").gameObject;
		fCastingDuration = heroAnimation["Activate"].length;
		// Fixed length of the sphere's flight and of each fade.
		fSkillPassDuration = 0.5f;
	}
	
	public void ActivateSkill(int indexSkill)
	{
		skillIndex = indexSkill;
		target = skill.opponent.transform;
		heroAnimation.CrossFade("Activate");
		heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
		timeActivated = Time.time;
		currentPass = SkillPass.Activated;
		isUsed = true;
	}

	public void SkillPass1()
	{
		currentPass = SkillPass.SkillPass1;
		timeSkillPass1 = Time.time;
		finishLookAt = true;
		explosion.transform.position = esfera.position = hero.transform.position;
		explosion.SetActive(true);
		esfera.gameObject.SetActive(true);
		foreach(TrailRenderer t in trailRenderer) t.enabled = true;
		// The sphere moves to where the target stands now over the same 0.5 s that Update waits
		// before pass 2.
		iTween.MoveTo(esfera.gameObject, iTween.Hash("position", target.position, "time", fSkillPassDuration, "easeType", iTween.EaseType.linear));
	}

	public void SkillPass2()
	{
		currentPass = SkillPass.SkillPass2;
		timeSkillPass2 = Time.time;
		esfera.gameObject.SetActive(false);
		foreach(TrailRenderer t in trailRenderer) t.enabled = false;
		explosion2.transform.position = FXTargets.position = target.position;
		explosion2.SetActive(true);
		FXTargets.gameObject.SetActive(true);
		doDamage = true;
		// The damage timer restarts at zero, so the first tick comes one second after pass 2.
		timeToDamage = 0;
		if(!uLink.Network.isClient) skill.ApplyEffectBuffAgent(target.gameObject);
	}

	private void SkillPass3()
	{
		didEffect1 = true;
		currentPass = SkillPass.SkillPass3;
		sphere_curse.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", fSkillPassDuration, "onupdate", "UpdateAlphaSphere"));
	}

	private void UpdateAlphaSphere(float newAlpha)
	{
		Color c = sphere_curse.renderer.material.color;
		c.a = newAlpha;
		sphere_curse.renderer.material.color = c;
	}

	private void UpdateAlphaCilindro(float newAlpha)
	{
		foreach(Renderer r in cilindro.GetComponentsInChildren<Renderer>())
		{
			Color c = r.material.color;
			c.a = newAlpha;
			r.material.color = c;
		}
	}

	private void SkillPass4()
	{
		currentPass = SkillPass.SkillPass4;
		cilindro.gameObject.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", fSkillPassDuration, "onupdate", "UpdateAlphaCilindro"));
	}

	private void SkillPass5()
	{
		currentPass = SkillPass.SkillPass5;
		doDamage = false;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", fSkillPassDuration, "onupdate", "UpdateAlphaSphere"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", fSkillPassDuration, "onupdate", "UpdateAlphaCilindro"));
		// Pass 5 moves straight on to pass 6, so Update has no SkillPass5 case.
		SkillPass6();
	}

	private void SkillPass6()
	{
		currentPass = SkillPass.SkillPass6;
		timeSkillPass6 = Time.time;
	}

	private void Update()
	{
		if(!isUsed) return;
		// The hero keeps facing the target only until the sphere is launched.
		if(!finishLookAt) hero.transform.LookAt(target.position);
		// The curse effects follow the target from the first fade-in until completion.
		if(didEffect1 && !completedCurse) FXTargets.position = target.position;
		if(doDamage)
		{
			timeToDamage += Time.deltaTime;
			if(timeToDamage >= 1)
			{
				timeToDamage = 0;
				if(!uLink.Network.isClient) skill.ApplyEffectCurrentAgent(target.gameObject);
			}
		}
		switch(currentPass)
		{
		case SkillPass.Activated:
			if(Time.time - timeActivated >= fCastingDuration) SkillPass1();
			break;
		case SkillPass.SkillPass1:
			if(Time.time - timeSkillPass1 >= fSkillPassDuration) SkillPass2();
			break;
		case SkillPass.SkillPass2:
			// timeToEffect1, timeToEffect2 and timeToFinish are all measured from pass 2. Example:
			// 1, 2 and 6 fade in the sphere at +1 s and the cylinder at +2 s, stop the damage at
			// +6 s and finish at +6.5 s. If they are not in that order, the next stage fires on
			// the following frame.
			if(Time.time - timeSkillPass2 >= timeToEffect1) SkillPass3();
			break;
		case SkillPass.SkillPass3:
			if(Time.time - timeSkillPass2 >= timeToEffect2) SkillPass4();
			break;
		case SkillPass.SkillPass4:
			if(Time.time - timeSkillPass2 >= timeToFinish[skillIndex]) SkillPass5();
			break;
		case SkillPass.SkillPass6:
			// completedCurse keeps SetFinishedSkill from repeating while the state is still
			// SkillPass6.
			if(completedCurse || Time.time - timeSkillPass6 < fSkillPassDuration) break;
			completedCurse = true;
			skill.SetFinishedSkill();
			break;
		}
	}
	
	private void ResetScript()
	{
		explosion.SetActive(false);
		explosion2.SetActive(false);
		esfera.gameObject.SetActive(false);
		FXTargets.gameObject.SetActive(false);
		sphere_curse.SetActive(false);
		cilindro.gameObject.SetActive(false);
		// Hides every effect, clears the flags and returns the state machine to its first stage.
		isUsed = doDamage = finishLookAt = completedCurse = didEffect1 = false;
		currentPass = SkillPass.Activated;
	}
}
