/*
 * Makes the hero leap as a ball to this object's position and explode there. When the cast clip
 * ends, the hero's collider and model are turned off, a ball is shown and kept on the hero, this
 * object is scaled to explosionArea, and the hero is tweened from where it stands to this object
 * over the arc clip. At the end of the arc, MovePillBugBack snaps the hero onto the landing point
 * and restores collider and model. The explosion then fades, non-client peers apply the effect and
 * a heal-over-time, and agents reported through SetTarget during the fade get that heal-over-time
 * too. Finishing restores the original scale.
 */
using UnityEngine;

public class NetPillbugDFirebomb : MonoBehaviour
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

	private SkillEffectManager skillEffectManager;

	private Collider heroCollider;

	private Transform ultimatePivot;

	private Renderer ballTrail;

	private Renderer yellowBall;

	private Animation arcBall;

	private bool isChasing;

	private float height;

	private float time;

	private Transform explosionSpriteSheet;

	private TrailRenderer trail;

	private float positionOriginalScale;

	public float explosionArea;

	private bool bStarted;

	private float timeToSkill;

	private float timeToPass1;

	private bool didPass1;

	private float timeToPass2;

	private bool didPass2;

	private bool didChase;

	private bool movedBack;

	private bool isUsed;

	private bool didFinished;

	private Transform meshToDisable;

	public NetPillbugDFirebomb()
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
		skillEffectManager = GetComponentInChildren<SkillEffectManager>();
		heroCollider = hero.collider;
		meshToDisable = heroAttributesController.characterModel.transform;
		ultimatePivot = myTransform.Find("UltimatePivot");
		arcBall = ultimatePivot.animation;
		yellowBall = ultimatePivot.Find("YellowBall").renderer;
		// Inactive children are included, so the trail is found while the pivot is still hidden.
		trail = ultimatePivot.GetComponentsInChildren<TrailRenderer>(true)[0];
		ballTrail = trail;
		explosionSpriteSheet = myTransform.Find("Explosion");
		// The original scale is taken as one uniform value from x and restored in FinishSkill.
		positionOriginalScale = myTransform.localScale.x;
		timeToPass1 = heroAnimation[ACTIVATE].length;
		time = arcBall[ACTIVATE].length;
		// Landing waits for the cast clip plus the arc clip. Example: 1.0 s and 0.8 s land at 1.8
		// s and finish at 2.6 s, one more arc length later.
		timeToPass2 = timeToPass1 + time;
	}

	public void ActivateSkill(int indexSkill)
	{
		StartMe();
		skillIndex = indexSkill;
		heroAnimation.CrossFade(ACTIVATE);
		heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
		isUsed = true;
	}

	private void SkillPass1()
	{
		didPass1 = true;
		heroCollider.enabled = false;
		meshToDisable.gameObject.SetActive(false);
		ultimatePivot.gameObject.SetActive(true);
		yellowBall.enabled = ballTrail.enabled = true;
		arcBall.Play(ACTIVATE);
		// Scaling this object to explosionArea is how the blast size is set, and it is reset in
		// FinishSkill.
		myTransform.localScale = Vector3.one * explosionArea;
		isChasing = true;
		// The tween's oncomplete and the timed check in Update both call MovePillBugBack, and its
		// movedBack guard keeps only the first call.
		iTween.ValueTo(gameObject, iTween.Hash("from", heroTransform.position, "to", myTransform.position, "time", time, "onupdate", "UpdatePosition", "oncomplete", "MovePillBugBack"));
	}

	private void Update()
	{
		if(!isUsed) return;
		timeToSkill += Time.deltaTime;
		// The ball pivot stays on the hero while the hero is tweened through the air.
		if(isChasing) ultimatePivot.position = heroTransform.position;
		if(!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
		if(!didPass2 && timeToSkill >= timeToPass2){
			didPass2 = true;
			MovePillBugBack();
			explosionSpriteSheet.position = myTransform.position;
			explosionSpriteSheet.gameObject.SetActive(true);
			// The explosion fades over the same length as the arc, ending at the finish time.
			iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", time, "onupdate", "UpdateAlpha"));
			if(!uLink.Network.isClient){
				skill.ApplyEffectCurrent();
				skillEffectManager.ApplyHealthOverTime();
			}
		}
		if(!didFinished && timeToSkill >= timeToPass2 + time) FinishSkill();
	}

	public void SetTarget(Transform targ)
	{
		// Agents only get the heal-over-time on the server side, between landing and finish, and
		// only when they are on a different layer from the hero.
		if(uLink.Network.isClient || !didPass2 || didFinished || targ.gameObject.layer == hero.layer) return;
		skillEffectManager.ApplyHealthOverTimeAgent(targ.gameObject);
	}

	private void MovePillBugBack()
	{
		if(movedBack) return;
		movedBack = true;
		isChasing = false;
		didChase = true;
		// Puts the hero exactly on the landing point, whatever progress the tween has made.
		UpdatePosition(myTransform.position);
		heroCollider.enabled = true;
		meshToDisable.gameObject.SetActive(true);
		ultimatePivot.gameObject.SetActive(false);
	}

	private void UpdatePosition(Vector3 newPosition)
	{
		heroTransform.position = newPosition;
	}

	private void FinishSkill()
	{
		didFinished = true;
		myTransform.localScale = Vector3.one * positionOriginalScale;
		explosionSpriteSheet.gameObject.SetActive(false);
		Finished();
	}

	private void UpdateAlpha(float newAlpha)
	{
		Color c = explosionSpriteSheet.renderer.material.color;
		c.a = newAlpha;
		explosionSpriteSheet.renderer.material.color = c;
	}

	private void Finished()
	{
		heroAnimation.CrossFade(DEACTIVATE);
		skill.SetFinishedSkill();
	}

	private void ResetScript()
	{
		// Clears every stage and guard flag so the leap and landing can run again.
		isUsed = isChasing = didPass1 = didPass2 = didChase = movedBack = didFinished = false;
		timeToSkill = 0;
	}
}
