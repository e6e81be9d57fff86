/*
 * Keeps the server's match state: the heroes' slots, the match clock, timed level-ups of the red
 * side's minions, towers and nexus, and the kill, tower and skill counters. OnStartMatch resets
 * the match counters and starts two one-second repeating invokes. SubTimer counts timeCount down,
 * and XpOrbOverTime pays each registered hero. Update ends the match once the count reaches zero
 * and sends TimeOver to each hero's owner. NetAttributesController.SetCurrentHealth reports deaths
 * to SetDeadMinion, SetDeadHero or SetDeadTower, which count them and share the reward with nearby
 * heroes through SetBonus. SetMatchWin and the time-out both stop the invokes with CancelInvoke.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetAIStats : MonoBehaviour
{
	public List<NetAttributesController> redTowers;
	public List<NetAttributesController> blueTowers;

	public NetAttributesController redNexus;
	public NetAttributesController blueNexus;
	
	public List<NetAttributesController> redMinionsInLaneA;
	public List<NetAttributesController> redMinionsInLaneB;
		
	public List<NetAttributesController> blueMinionsInLaneA;
	public List<NetAttributesController> blueMinionsInLaneB;
	
	int redSideLayer;
	int blueSideLayer;
	int mortoLayer;
	int redStructuresLayer;
	int blueStructuresLayer;
	
	int maxValue;
	
	
	public float xpPerMinion;
	public float goldPerMinion;
	
	public float xpPerTower;
	public float goldPerTower;
	
	public float xpPerHero;
	public float goldPerHero;
	
	public float goldDominance;
	public float goldInvincibility;
	public float goldKillingSpree;
	public float goldSpeedrun;
	
	int totalSpecificHeroKilll;
	 
	public int crystalBonus;
	
	int tmpBlueKillingSpree;
	int blueKillingSpree;
	
	// Analytics
	int globalDeadRedMinion;
    int globalDeadRedHero;
    int globalDeadRedTower;
	int[] globalSkillCast;

	int achievementDeadRedMinion;
    int achievementDeadRedHero;
    int achievementDeadRedTower;
	int[] achievementSkillCast;
	
	int matchDeadRedMinion;
    int matchDeadRedHero;
	int matchDeadBlueHero;
    int matchDeadRedTower;
    int matchDeadBlueTower;
	int[] matchSkillCast;
	
	
	int globalMatchWins;
	int achievementMatchWins;
	
	bool winThisMatch;
	
	float timeMatch;
	
	public float timeToBonus;
	int random;
	//**************************************
	
	public int matchTimer;
	
	int timeCount;
	
	//Level Up Time
	float redSourceLevelUpTime;
	float redTowerLevelUpTime;
	float redMinionLevelUpTime;
	float redHeroesLevelUpTime;
	
	/// <summary>
	/// Ten slots: blue heroes take 0 to 4 and red heroes 5 to 9, as SetHero assigns them. A hero's
	/// matchIndex and any aggressor index point into this array.
	/// </summary>
	public NetAttributesController[] matchPlayers = new NetAttributesController[10];
	int indexBlue;
	int indexRed;
	
	//XP
	public float orbPerMinion;
	public float orbPerTower;
	public float orbPerHero;
	
	public float xpPerSecond;
	public float orbPerSecond;
	public float maxDistanceToEarnXP;
	
	bool bOutOfAttackWarn;
	
	bool matchStarted;
	
	//*******************
	
	
	Analytics analytics;
	
	/// <summary>
	/// Blue heroes fill from slot 0 upward, and any other layer fills from the middle. For example,
	/// the second red hero gets 10 / 2 + 1 = 6. The slot is also passed to the hero, which syncs it
	/// to the other peers.
	/// </summary>
	public void SetHero(NetAttributesController hero){
		int index = hero.myLayer == blueSideLayer ? indexBlue++ : matchPlayers.Length / 2 + indexRed++;
		matchPlayers[index] = hero;
		hero.SetMatchIndex(index);
	}

	/// <summary>
	/// Runs only between OnStartMatch and the end of the match. Each time timeMatch passes
	/// redMinionLevelUpTime, the threshold moves timeToBonus later. With timeToBonus 60 the red
	/// units level up at 60 s, 120 s and so on, at most once per frame.
	/// </summary>
	void Update() {
		if(!matchStarted) return;
		timeMatch += Time.deltaTime;
		if(timeMatch >= redMinionLevelUpTime){
			redMinionLevelUpTime += timeToBonus;
			foreach(NetAttributesController minion in redMinionsInLaneA) minion.IncreaseAttributes();
			foreach(NetAttributesController minion in redMinionsInLaneB) minion.IncreaseAttributes();
			foreach(NetAttributesController tower in redTowers) tower.IncreaseAttributes();
			redNexus.IncreaseAttributes();
		}
		// SubTimer lowers timeCount once a second; at zero the match stops and all repeating
		// invokes on this component are cancelled.
		if(timeCount > 0) return;
		matchStarted = false;
		CancelInvoke();
		foreach(NetAttributesController player in matchPlayers)
			if(player) player.networkView.RPC("TimeOver", uLink.RPCMode.Owner);
		NetSceneInitializer.instance.OnTimeOver();
	}
	
	void SubTimer(){
		timeCount--;	
	}
	
	public void RemoveTimerText(){
	}
	
	public void StartXpOrbOvertime(){
		InvokeRepeating("XpOrbOverTime", 1, 1);
	}
	
	public void XpOrbOverTime(){
		foreach(NetAttributesController player in matchPlayers)
			if(player){
				player.SetCurrentXP(xpPerSecond);
				player.SetOrbs(orbPerSecond, false);
			}
	}

	//*******************
	//// SISTEMAS DE MATCHMAKING
	//******************
	
	public void OnStartMatch(){
		// redMinionLevelUpTime and timeCount are set before matchStarted lets Update run.
		// matchSkillCast is rebuilt with the size that Start stored in maxValue.
		matchDeadRedMinion = matchDeadRedHero = matchDeadBlueHero = matchDeadRedTower = matchDeadBlueTower = 0;
		matchSkillCast = new int[maxValue];
		winThisMatch = false;
		timeMatch = 0;
		redMinionLevelUpTime = timeToBonus;
		timeCount = matchTimer;
		matchStarted = true;
		InvokeRepeating("SubTimer", 1, 1);
		StartXpOrbOvertime();
		DecreaseFreeMatchOrCrystals();
	}
	
	void DecreaseFreeMatchOrCrystals() {
		foreach(NetAttributesController player in matchPlayers)
			if(player) player.DecreaseFreeMatchOrCrystal();
	}
	
	void Start () {
		redSideLayer = LayerMask.NameToLayer("RedSide");
		blueSideLayer = LayerMask.NameToLayer("BlueSide");
		mortoLayer = LayerMask.NameToLayer("Dead");
		redStructuresLayer = LayerMask.NameToLayer("RedStructures");
		blueStructuresLayer = LayerMask.NameToLayer("BlueStructures");
		maxValue = 5;
		globalSkillCast = new int[maxValue];
		achievementSkillCast = new int[maxValue];
		matchSkillCast = new int[maxValue];
		analytics = FindObjectOfType<Analytics>();
	}
	
	NetAttributesController tempAttr;
	/// <summary>
	/// The argument is the winning side's layer; only a blue win raises the win totals.
	/// </summary>
	public void SetMatchWin(int layer){	
		winThisMatch = layer == blueSideLayer;
		if(winThisMatch){
			globalMatchWins++;
			achievementMatchWins++;
		}
		matchStarted = false;
		CancelInvoke();
	}
	
	public void SetSkillCast(int skill){
		globalSkillCast[skill]++;
		achievementSkillCast[skill]++;
		matchSkillCast[skill]++;
	}
	
	/// <summary>
	/// Shares a kill's reward. The receiving team is blue when the dead unit is on the red side or
	/// red structures layer, and red otherwise. Each living hero of that team within
	/// maxDistanceToEarnXP of the dead unit gets the XP, gold and orbs. The exception is the hero
	/// stored as the unit's myLastOpponent, which SetCurrentHealth has already paid directly.
	/// </summary>
	public void SetBonus(GameObject go, float xpBonus, float goldBonus, float orbBonus){
		tempAttr = go.GetComponent<NetAttributesController>();
		int team = tempAttr.myLayer == redSideLayer || tempAttr.myLayer == redStructuresLayer ? blueSideLayer : redSideLayer;
		foreach(NetAttributesController hero in matchPlayers)
			if(hero && hero.myLayer == team && !hero.isDead && hero.gameObject != tempAttr.myLastOpponent
				&& Vector3.Distance(hero.transform.position, go.transform.position) < maxDistanceToEarnXP){
				hero.SetCurrentXP(xpBonus);
				hero.gold += goldBonus;
				hero.SetOrbs(orbBonus, false);
			}
	}
	
	/// <summary>
	/// Only red minion deaths are counted, but minions of either side pay the area reward.
	/// </summary>
	public void SetDeadMinion(GameObject go){
		if(go.GetComponent<NetAttributesController>().myLayer == redSideLayer){
			globalDeadRedMinion++;
			achievementDeadRedMinion++;
			matchDeadRedMinion++;
		}
		SetBonus(go, xpPerMinion, goldPerMinion, orbPerMinion);
	}
	
	/// <summary>
	/// A red hero's death extends the current blue streak and keeps its best in blueKillingSpree; a
	/// blue hero's death resets the current streak. For example, deaths red, red, blue, red leave
	/// the best at 2 and the current streak at 1.
	/// </summary>
	public void SetDeadHero(GameObject go){
		if(go.GetComponent<NetAttributesController>().myLayer == redSideLayer){
			globalDeadRedHero++;
			achievementDeadRedHero++;
			matchDeadRedHero++;
			blueKillingSpree = Mathf.Max(blueKillingSpree, ++tmpBlueKillingSpree);
		}else{
			matchDeadBlueHero++;
			tmpBlueKillingSpree = 0;
		}
		SetBonus(go, xpPerHero, goldPerHero, orbPerHero);
	}
	
	public void SetDeadTower(GameObject go){
		if(go.GetComponent<NetAttributesController>().myLayer == redStructuresLayer){
			globalDeadRedTower++;
			achievementDeadRedTower++;
			matchDeadRedTower++;
		}else
			matchDeadBlueTower++;
		SetBonus(go, xpPerTower, goldPerTower, orbPerTower);
	}
	
	void OnDestroy(){
	}
}
