using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Match-wide bookkeeping for one arena match: per-side towers, nexus and lane minions, reward
/// amounts per kill, analytics counters and timers.
/// </summary>
public class NetAIStats : MonoBehaviour
{
	/// <summary>
	/// Red and blue structures are kept in separate lists so each side can be looked up without
	/// filtering by layer.
	/// </summary>
	public List<NetAttributesController> redTowers;
	public List<NetAttributesController> blueTowers;

	public NetAttributesController redNexus;
	public NetAttributesController blueNexus;
	
	/// <summary>
	/// Minions are split by side and by lane, giving four lists that cover two lanes per side.
	/// </summary>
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
	
	
	/// <summary>
	/// Reward amounts are set per kill type (minion, tower, hero) as separate experience and gold
	/// values.
	/// </summary>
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
	/// <summary>
	/// Only the match scope counts blue hero and blue tower deaths; the global and achievement
	/// scopes count red deaths only.
	/// </summary>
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
	/// Holds at most 10 players; indexBlue and indexRed are separate cursors for each side's slots.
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
	
	public void SetHero(NetAttributesController hero){
	}

	void Update() {
	}
	
	void SubTimer(){
		// Counts down by one per call, so the caller sets how fast timeCount falls.
		timeCount--;	
	}
	
	public void RemoveTimerText(){
	}
	
	public void StartXpOrbOvertime(){
	}
	
	public void XpOrbOverTime(){
	}

	//*******************
	//// SISTEMAS DE MATCHMAKING
	//******************
	
	public void OnStartMatch(){
	}
	
	void DecreaseFreeMatchOrCrystals() {
	}
	
	void Start () {
	}
	
	/// <summary>
	/// Kept as a field, so each call reuses it instead of declaring a new local.
	/// </summary>
	NetAttributesController tempAttr;
	public void SetMatchWin(int layer){	
	}
	
	public void SetSkillCast(int skill){
	}
	
	public void SetBonus(GameObject go, float xpBonus, float goldBonus, float orbBonus){
	}
	
	public void SetDeadMinion(GameObject go){
	}
	
	public void SetDeadHero(GameObject go){
	}
	
	public void SetDeadTower(GameObject go){
	}
	
	void OnDestroy(){
	}
}
