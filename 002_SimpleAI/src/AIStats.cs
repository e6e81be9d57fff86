/*
 * Keeps match and lifetime statistics, shares out experience and gold when units die, and runs the
 * match clock that periodically levels up the red side. Start resolves the layer ids, sizes the
 * skill-cast arrays to five and calls OnStartMatch. OnStartMatch resets the per-match counters,
 * restarts a one-second countdown and wakes every tower and sensor in the scene. Deaths arrive
 * through SetDeadMinion, SetDeadHero and SetDeadTower; each counts the kill and calls SetBonus,
 * while SetMatchWin ends the countdown. While the countdown is above zero, Update advances match
 * time and SetLevels raises red units every timeToBonus seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIStats : MonoBehaviour
{
	public void OnStartMatch()
	{
		matchDeadRedMinion = matchDeadRedHero = matchDeadBlueHero = matchDeadRedTower = matchDeadBlueTower = 0;
		matchSkillCast = new int[maxValue];
		winThisMatch = false;
		timeMatch = 0;
		redMinionLevelUpTime = timeToBonus;
		timeCount = matchTimer;
		// Cancelling first keeps a restarted match from running two SubTimer repeats, which would
		// count down twice per second.
		CancelInvoke("SubTimer");
		InvokeRepeating("SubTimer", 1, 1);
		foreach(TowerBehaviour tower in FindObjectsOfType<TowerBehaviour>()) tower.AwakeCharacter();
		foreach(AISensor sensor in FindObjectsOfType<AISensor>()) sensor.AwakeCharacter();
		// ItemManager is optional; without an instance the match still starts.
		if(!ItemManager.instance) return;
		ItemManager.instance.StartMe();
		ItemManager.instance.Initialize();
	}
	
	void Start()
	{
		redSideLayer = LayerMask.NameToLayer("RedSide");
		blueSideLayer = LayerMask.NameToLayer("BlueSide");
		mortoLayer = LayerMask.NameToLayer("Dead");
		redStructuresLayer = LayerMask.NameToLayer("RedStructures");
		blueStructuresLayer = LayerMask.NameToLayer("BlueStructures");
		// SetSkillCast indexes these three arrays directly, so a skill index outside 0 to 4 throws
		// IndexOutOfRangeException.
		maxValue = 5;
		globalSkillCast = new int[maxValue];
		achievementSkillCast = new int[maxValue];
		matchSkillCast = new int[maxValue];
		analytics = FindObjectOfType<Analytics>();
		OnStartMatch();
	}
	
	public void SetMatchWin(int layer)
	{
		// Only a blue win counts toward the win totals, and the losing side's nexus is destroyed.
		winThisMatch = layer == blueSideLayer;
		if(winThisMatch){
			globalMatchWins++;
			achievementMatchWins++;
		}
		// A zero count stops Update, so match time and red level-ups freeze; SubTimer keeps
		// decrementing below zero, which keeps it stopped.
		timeCount = 0;
		(winThisMatch ? redNexus : blueNexus).GetComponent<Nexus>().DestroyNexus();
	}
	
	public void SetSkillCast(int skill)
	{
		globalSkillCast[skill]++;
		achievementSkillCast[skill]++;
		matchSkillCast[skill]++;
	}
	public void SetBonus(GameObject go, float xpBonus, float goldBonus)
	{
		tempAttr = go.GetComponent<AttributesController>();
		// The bonus goes to the side opposite the dead unit: a red unit or red structure rewards
		// blue heroes, and anything else rewards red heroes. Only living heroes within their own
		// viewRange of the body are paid. The dead unit's last opponent is skipped, because
		// AttributesController.SetCurrentHealth pays that one separately.
		int team = tempAttr.myLayer == redSideLayer || tempAttr.myLayer == redStructuresLayer ? blueSideLayer : redSideLayer;
		foreach(AttributesController hero in FindObjectsOfType<AttributesController>())
			if(hero.characterType == AttributesController.CharacterType.Hero && hero.myLayer == team && !hero.IsDestroyed && hero.gameObject != tempAttr.myLastOpponent
				&& Vector3.Distance(hero.transform.position, go.transform.position) <= hero.viewRange){
				hero.SetCurrentXP(xpBonus);
				hero.gold += goldBonus;
			}
	}
	
	public void SetDeadMinion(GameObject go)
	{
		// Only red deaths feed the minion statistics; a blue minion's death still pays the bonus.
		if(go.GetComponent<AttributesController>().myLayer == redSideLayer){
			globalDeadRedMinion++;
			achievementDeadRedMinion++;
			matchDeadRedMinion++;
		}
		SetBonus(go, xpPerMinion, goldPerMinion);
	}
	
	public void SetDeadHero(GameObject go)
	{
		if(go.GetComponent<AttributesController>().myLayer == redSideLayer){
			globalDeadRedHero++;
			achievementDeadRedHero++;
			matchDeadRedHero++;
			// Tracks consecutive blue kills of red heroes, and a blue hero death resets the run.
			// For example, kill, kill, death, kill gives runs of 1, 2, 0, 1, and blueKillingSpree
			// keeps the best, 2.
			blueKillingSpree = Mathf.Max(blueKillingSpree, ++tmpBlueKillingSpree);
		}else{
			matchDeadBlueHero++;
			tmpBlueKillingSpree = 0;
		}
		SetBonus(go, xpPerHero, goldPerHero);
	}
	
	public void SetDeadTower(GameObject go)
	{
		if(go.GetComponent<AttributesController>().myLayer == redStructuresLayer){
			globalDeadRedTower++;
			achievementDeadRedTower++;
			matchDeadRedTower++;
		}else
			matchDeadBlueTower++;
		SetBonus(go, xpPerTower, goldPerTower);
	}

	void Update()
	{
		// Zero or less means no running clock, either after the countdown ran out or after
		// SetMatchWin.
		if(timeCount <= 0) return;
		timeMatch += Time.deltaTime;
		SetLevels();
	}

	void SubTimer()
	{
		timeCount--;
	}

	public void SetLevels()
	{
		// Thresholds step by timeToBonus, with at most one level-up per frame. With timeToBonus
		// 60, red units rise once match time passes 60, then 120, then 180 seconds. A frame that
		// skips several thresholds is caught up one per frame afterwards.
		if(timeMatch < redMinionLevelUpTime) return;
		redMinionLevelUpTime += timeToBonus;
		foreach(AttributesController minion in redMinionsInLaneA) minion.IncreaseAttributes();
		foreach(AttributesController minion in redMinionsInLaneB) minion.IncreaseAttributes();
		foreach(AttributesController tower in redTowers) tower.IncreaseAttributes();
		foreach(AttributesController hero in redHeros) hero.IncreaseLevel();
		// The red nexus is raised together with the red units; blue units are never touched here.
		redNexus.IncreaseAttributes();
	}

	public AttributesController[]			redHeros;
	public AttributesController[]			blueHeros;
	
	public List<AttributesController>		redTowers;
	public List<AttributesController>		blueTowers;
	
	public AttributesController				redNexus;
	public AttributesController				blueNexus;

	public List<AttributesController>		redMinionsInLaneA;
	public List<AttributesController>		redMinionsInLaneB;

	public List<AttributesController>		blueMinionsInLaneA;
	public List<AttributesController>		blueMinionsInLaneB;

	private int								redSideLayer;
	private int								blueSideLayer;
	private int								mortoLayer;
	private int								redStructuresLayer;
	private int								blueStructuresLayer;
	private int								maxValue;
	public float							xpPerMinion;
	public float							goldPerMinion;
	public float							xpPerTower;
	public float							goldPerTower;
	public float							xpPerHero;
	public float							goldPerHero;
	public float							premiumBonusXp;
	public float							goldDominance;
	public float							goldInvincibility;
	public float							goldKillingSpree;
	public float							goldSpeedrun;
	private int								totalSpecificHeroKilll;
	public int								crystalBonus;
	private int								tmpBlueKillingSpree;
	private int								blueKillingSpree;

	private int								globalDeadRedMinion;
	private int								globalDeadRedHero;
	private int								globalDeadRedTower;
	private int[]							globalSkillCast;
	private int								achievementDeadRedMinion;
	private int								achievementDeadRedHero;
	private int								achievementDeadRedTower;
	private int[]							achievementSkillCast;
	private int								matchDeadRedMinion;
	private int								matchDeadRedHero;
	private int								matchDeadBlueHero;
	private int								matchDeadRedTower;
	private int								matchDeadBlueTower;
	private int[]							matchSkillCast;

	private int								globalMatchWins;
	private int								achievementMatchWins;
	private bool							winThisMatch;
	private float							timeMatch;
	public float							timeToBonus;
	private int								random;
	public	int								matchTimer;
	private int								timeCount;
	private float							redSourceLevelUpTime;
	private float							redTowerLevelUpTime;
	private float							redMinionLevelUpTime;
	private float							redHeroesLevelUpTime;
	public	BtnStoreGlowEffect				glowEffect;
	
	//Track if the player is out of attack range
	private bool							bOutOfAttackWarn = false;
	
	private Analytics analytics;
	private AttributesController			tempAttr;
}
