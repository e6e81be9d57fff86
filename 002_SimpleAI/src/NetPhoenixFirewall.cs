/*
 * Launches one fire projectile per entry in shots, each toward the entry in targets with the same
 * index, and burns the ground where each lands. The lists shots, targets, fireplace and burnFloor
 * line up by index. When the cast clip ends, all shots leave the hero at once, and Update moves
 * each one that has not yet arrived. Each arrival goes through DeactiveShot, which swaps the shot
 * for its fireplace and burn floor. Once every shot has landed, the effect is applied each second
 * on non-client peers until duration[level] has passed. Then the fires are hidden and completion
 * is reported.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetPhoenixFirewall : MonoBehaviour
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

	public float[] duration;

	private int skillIndex;

	private Transform myTransform;

	private bool didIt;

	private bool[] didShots;

	private bool dismissWall;

	private bool burning;

	public List<Transform> targets;

	private List<Transform> trails;

	private int shotIndex;

	public List<Transform> shots;

	public List<Transform> fireplace;

	public List<Transform> burnFloor;

	public float speed;

	public float minDistance;

	private float effectFrequency;

	private float effectFrequencyTimer;

	public bool bStarted;

	private float timeToPass1;

	private bool didPass1;

	private float timeToFinish;

	private bool didFinish;
	private bool isUsed;

	private float timeToSkill;

	private Transform shot;

	public NetPhoenixFirewall()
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
		timeToPass1 = heroAnimation[ACTIVATE].length;
		effectFrequency = 1;
	}

	public void ActivateSkill(int indexSkill)
	{
		StartMe();
		skillIndex = indexSkill;
		// A new arrival array per activation, sized to shots, so each cast tracks landings from
		// scratch.
		didShots = new bool[shots.Count];
		heroAnimation.CrossFade(ACTIVATE);
		heroAttributesController.SetCooldown(skill.indexSkill, cooldown[skillIndex]);
		isUsed = true;
	}

	public void DoShot()
	{
		// shotIndex must start at 0, which ResetScript restores. Going past shots.Count would
		// throw.
		shot = shots[shotIndex++];
		shot.position = heroTransform.position;
		shot.gameObject.SetActive(true);
	}

	public void SkillPass1()
	{
		didPass1 = true;
		while(shotIndex < shots.Count) DoShot();
		didIt = true;
	}

	public void DeactiveShot(int index)
	{
		didShots[index] = true;
		shots[index].gameObject.SetActive(false);
		fireplace[index].position = burnFloor[index].position = targets[index].position;
		fireplace[index].gameObject.SetActive(true);
		burnFloor[index].gameObject.SetActive(true);
		// Array.IndexOf returns -1 only when no false entries remain. Example: with three shots,
		// only the third arrival gets past this check, and it starts the burn with timeToFinish
		// set to its arrival time plus duration[level].
		if(System.Array.IndexOf(didShots, false) >= 0) return;
		burning = true;
		timeToFinish = timeToSkill + duration[skillIndex];
	}

	public void DismissFireplace()
	{
		foreach(Transform t in fireplace) t.gameObject.SetActive(false);
	}

	public void FinishSkill()
	{
		didFinish = true;
		burning = false;
		// dismissWall is set just before RemoveWall so that its guard lets the floor removal run
		// once.
		dismissWall = true;
		RemoveWall();
		DismissFireplace();
		Finished();
	}

	public void Update()
	{
		if(!isUsed) return;
		timeToSkill += Time.deltaTime;
		if(!didPass1 && timeToSkill >= timeToPass1) SkillPass1();
		// didIt holds the projectiles still until SkillPass1 has placed them at the hero.
		for(int i = 0; didIt && i < shots.Count; i++){
			if(didShots[i]) continue;
			shots[i].position = Vector3.MoveTowards(shots[i].position, targets[i].position, speed * Time.deltaTime);
			if(Vector3.Distance(shots[i].position, targets[i].position) <= minDistance) DeactiveShot(i);
		}
		if(!burning) return;
		effectFrequencyTimer += Time.deltaTime;
		// effectFrequencyTimer is zeroed in ResetScript, so the first burn tick comes a full
		// second after burning starts.
		if(effectFrequencyTimer >= effectFrequency){
			effectFrequencyTimer = 0;
			if(!uLink.Network.isClient) skill.ApplyEffectCurrent();
		}
		// didFinish keeps FinishSkill from repeating once the burn time is over.
		if(!didFinish && timeToSkill >= timeToFinish) FinishSkill();
	}

	public void RemoveWall()
	{
		if(!dismissWall) return;
		dismissWall = false;
		foreach(Transform t in burnFloor) t.gameObject.SetActive(false);
	}

	public void Finished()
	{
		heroAnimation.CrossFade(DEACTIVATE);
		skill.SetFinishedSkill();
	}

	private void ResetScript()
	{
		isUsed = didIt = didPass1 = burning = didFinish = false;
		// The shot index is rewound here so DoShot can start again from the first projectile.
		timeToSkill = effectFrequencyTimer = 0;
		shotIndex = 0;
	}
}
