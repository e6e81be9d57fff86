/*
 * Holds the stats of one unit (hero, minion, tower or source) and runs its life on the network:
 * health and death, XP and levels, orbs and the store, cooldowns, buffs, health-over-time effects,
 * and the heartbeat that detects lost players. Respawning and the buff and effect timers run only
 * on a peer that is not a client. Results reach the others through RPCs and the serialization
 * callbacks. NetAIStats counts each death and pays the dead unit's nearby enemies, while the
 * killing hero is paid here. Buffs and effects are queued in temporary lists and merged on the
 * next server tick, so the live lists are never extended while being iterated.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

public class NetAttributesController : uLink.MonoBehaviour
{
	const string TAG_MINION = "Minion";
	const string TAG_HERO = "Hero";
	
	//Character Type
	public FsmInt FSMDamage;
	public enum CharacterType {Hero, Minion, Tower, Source};
	public CharacterType characterType;
	
	//Weapon 
	public List<NetAmmunition> lstAmmunition = new List<NetAmmunition>();
	public int totalAmmunition;
	int shootIndex;
	
	
	//HPMax
	public int hpMax;
	public int hpMaxIncreasePerLevel;
	public int hpMaxBuff;
	
	//HPCurrent
	public int hpCurrent;
	
	//XP
	public float xpCurrent;
	public float xpTotalAmount;
	public float xpNextLevel;
	/// <summary>
	/// Factor by which the XP needed for the next level grows at each level-up; it is set through
	/// xpPowerPerLevel.
	/// </summary>
	float XpPowerPerLevel;
	
	//Ability
	public float abilityRegeneration;
	public float abilityRegenerationIncreasePerLevel;
	public float abilityRegenerationBuff;
	public float abilityCurrent;
	
	//Aggression
	public float damage;
	public float damageIncreasePerLevel;
	public int damageBuff;
	public bool isRanged;
	
	//Movement
	public float movement;
	public float movementIncreasePerLevel;
	public float movementBuff;
	
	//Armor
	public float armor;
	public float armorIncreasePerLevel;
	public int armorBuff;
	
	//AttackRange
	public float attackIncreasePerLevel;
	public float attackRangeBuff;
	
	//Level
	public int levelCurrent;
	
	//Lane
	public int LaneNumber;
	
	//Is Player
	public bool isPlayer;
	public bool isNetworkPlayer;
	
	//Target
	public GameObject target;
	
	//Cooldown
	public float[] cooldownSkills;
	public float[] cooldownToCast;
	public float[] cooldownItems;
	public float[] cooldownToUseItem;
	
	public UIProgressBar[] cooldownBar;
	UIProgressBar[] itemCooldownBar;
	
	GameObject[] levelUpButton;
	UIProgressBar[] skillLevelBar;
	
	//Layer
	int blueLayer;
	int redLayer;
	int blueStructureLayer;
	int redStructureLayer;
	int mortoLayer;
	
	/// <summary>
	/// Layer number of the unit's side. SetLayers keeps it equal to gameObject.layer, but death
	/// moves only the GameObject to the Dead layer. So team checks such as NetAIStats.SetBonus
	/// still see the side of a dead unit.
	/// </summary>
	public int myLayer;
	
	public string myStringLayer;
	
	//Health
	public NetHealthManager NetHealthManager;
	
	//PlayMaker
	public PlayMakerFSM behavior;
	public PlayMakerFSM behaviorPlayer;
	
	public NetFSMWrapper Wrapper;
	
	SteeringAgentComponent steeringAgent;
	
	FsmBool isValid;
	
	//Ranges
	SphereCollider myAttackRange;
	SphereCollider myViewRange;

	
	//Special Ranges
	public float attackRange;
	public float viewRange;
	public float chaseRange;
	
	public bool readyToSpawn;
	
	/// <summary>
	/// Seconds a dead hero waits before respawning. The server's nextRespawnHero and the client
	/// countdown both use it.
	/// </summary>
	public float respawnHero;
	float nextRespawnHero;
	
	public int minionSide;
	
	//name
	public string sName;
	
	//Heros Dead Messages
	public bool playable;
	
	//Currency
	public int crystals;
	public float gold;
	
	public int crystalLevelUp;
	
	Transform feedbackTransform;
	

	
	//Number of waypoin that character are chasing
	public int laneWayPoint;
	
	//level up message
	public bool bLeveledUp;
	
	//awaken message
	public bool bAwakened;
	
	public int totalDead;
	
	NetAIStats netAIStats;
	
	NetLaneWaypointController laneA;
	NetLaneWaypointController laneB;
	
	Transform myTransform;
	
	int heroSlot;
	
	public int matchIndex;
	
	public int tmpHeroSlot;
	public bool returningToAltar;
	
	//Pivots
	public Transform PivotTop;
	public Transform PivotHead;
	public Transform PivotRip;
	public Transform PivotFeet;
	public Transform PivotCamera;
	public Transform PivotOffset;
	
	//Camera Target
	public Transform cameraTarget;
	
	//Acient
	public Transform fxDeath;
	
	// Minimap Variables
	public Material minimapAlertMaterial;
	Material minimapOriginalMaterial;
	
	Transform[] heroIcons;
	
	Transform stunEffect;
	
	//Level
	GameObject[] levelSpriteParent;
	
	//Bars
	UIProgressBar hpBar;
	UIProgressBar xpBar;
	
	//Drag Icons
	Transform[] skillSlots;
	
	[HideInInspector]
	public GameObject characterModel;
	
	//Skill stuff
	public int nextUltimateSkill;
	
	//Net
	public int skillPoints;
	
	public NetSkillController skillController;
	
	//Crit
	int random;
	
	// Invincible
	public List<Renderer> heroRenderer;
	
	public List<GameObject> skillOrigins = new List<GameObject>();
	
	public bool cannotAttack;
	public bool isInvincible;
	public bool isInvisible;
	
	public bool disableSkills;
	
	public bool mantainOpponent;
	/// <summary>
	/// The hero that dealt the killing blow, or null. NetAIStats.SetBonus leaves it out of the
	/// shared reward.
	/// </summary>
	public GameObject myLastOpponent;
	
	public Transform ancora1;
	
	GameObject targetOpponent;
	Transform enemyFeedback;
	Transform sourceFeedback;
	Transform towerFeedback;
	
	
	Transform blueEnemyFeedback;
	Transform blueSourceFeedback;
	Transform blueTowerFeedback;
	
	Transform redEnemyFeedback;
	Transform redSourceFeedback;
	Transform redTowerFeedback;
	
	public Transform spawnPoint;
	Vector3 firstPosition;
	
	float feedbackTowerSourceAttackedInterval = 30.0f; // 30 Seconds!
	/// <summary>
	/// Time of the last under-attack alert; zero means none has been sent yet.
	/// </summary>
	float lastTowerSourceAttackedTime;
	
	//SoundFX
	public AudioSource soundEffect;
	public AudioClip levelUpAudio;
	public AudioClip respawAudio;
	public AudioClip deathAudio;
	
	//Stats
	public HeroStats heroStats;
	
	[HideInInspector]
	public Renderer shadow;
	
	public bool isBoss;
	
	public bool[] resetSkill = new bool[5];
	
	//Attack audio
	public AudioSource attackSound1;
	public AudioSource attackSound2;
	
	public bool isDead;
	
	/// <summary>
	/// Seconds left until respawn, shown while dead and never below zero.
	/// </summary>
	public float spawnContClient;
	float nextTimeContClient;
	
	public int skinIndex;
	List<SkinAttributes> skinsList;
	
	public float currOrbs;
	

	[HideInInspector]
	public bool demonRain;
	
	uLinkNetworkView nv;
	
	public GameObject netOpponent;
	public string accountID;
	public string userName;
	
	public bool waitForShopResponse;
	
	float movementTotal;
	float movementCap;
	
	bool hasShot;
	
	/// <summary>
	/// Step counter for the minimap flash; zero means no flash is running.
	/// </summary>
	int minimapFeedbackTimes;
	int minimapFeedbackRepeated;
	
	public enum Connection_Status { CONNECTED, QUIT, BACKGROUNDED, LOST_CONNECTION };
	public Connection_Status connection_status;
	
	bool disconnected;
	
	//****************
	// Structure    //
	//****************
	public int[] TowerHp;
	public int[] TowerDamage;
	public int[] SourceHp;
	
	/// <summary>
	/// The order matters, because RefreshBuffValues sums buffs into a seven-slot array indexed by
	/// these values.
	/// </summary>
	public enum BuffType{ None, HealthBuff, ArmorBuff, DamageBuff, MovementBuff, AbilityRegenerationBuff, AttackRangeBuff};
	/// <summary>
	/// How an effect ends: Duration after its time, and Aura when OutOfEffectRange marks it. A
	/// health-over-time effect that is not Duration also ends after applicationTimes ticks, when
	/// that number is positive.
	/// </summary>
	public enum EffectManagement { Aura, Duration, Permanent };
	
	/// <summary>
	/// One live or queued buff. It contributes buffValue times applicationTimesCounter, so a buff
	/// with applicationTimes 3 grows in three steps, one every applicationInterval seconds.
	/// </summary>
	public  class BuffAttributes
	{
		public int			  ID;
		public int			  casterIndex;
		public GameObject     buffer;
		
		public EffectManagement buffManagement;
		public BuffType 	  buffType;
		
		public bool 		  isStackable;
		
		public float 		  buffValue;
		
		public float 		  buffDuration;
		public float 		  buffDurationTimer;
		
		public int 		      applicationTimes;
		public int 		      applicationTimesCounter;
		
		public float 		  applicationInterval;
		public float 		  applicationIntervalTimer;
		
		public bool 		  outrangedAura; // The attached object was not reached to permanent debuffing properly yet?
		
		public bool expired;
	}
	
	/// <summary>
	/// One periodic health change. Each tick applies effectValue and then adds effectIncrease, so a
	/// value of -10 with an increase of -5 deals 10, 15, then 20.
	/// </summary>
	public class EffectHealthOverTime
	{
		public int            ID;
		public int			  casterIndex;
		public GameObject     caster;
		
		public bool 		  isStackable;
		
		public float          effectValue; // + Positive Effects, - Negative Effects;
		
		public float          effectIncrease;
		
		
		public EffectManagement effectManagement;
		public float          effectDuration;
		public float 		  effectDurationTimer;
		
		public int 		      applicationTimes;
		public int 		      applicationTimesCounter;
		public float 		  applicationInterval; //this intervals only will happen during the effect;
		public float          applicationIntervalTimer;
		
		public bool ignoreArmor;
		public bool ignoreInvincibility;
		
		public bool outrangedAura; // True when the attached object was not found;
		
		public bool expired;
	}
	
	public List<BuffAttributes> listBuffAttributes = new List<BuffAttributes>();
	/// <summary>
	/// Buffs added since the last merge. SetBuff appends only here, so listBuffAttributes is not
	/// extended while BuffBehaviour loops over it.
	/// </summary>
	List<BuffAttributes> tmpListBuffAttributes = new List<BuffAttributes>();
	/// <summary>
	/// refreshBuffs asks for the totals to be recomputed; refreshBuffList asks for the lists to be
	/// merged and pruned.
	/// </summary>
	bool refreshBuffs;
	bool refreshBuffList;
	
	public float xpPowerPerLevel
	{
		set 
		{ 
			XpPowerPerLevel = value;
		}
	}
	
	public void ActiveHeroRenderer(bool active){
		foreach(Renderer r in heroRenderer) r.enabled = active;
	}

	public void SetClientDeadTime(){
		nextTimeContClient = Time.time + respawnHero;
	}
	
	public void DisableNet(){
		nv.enabled = false;
	}
	
	public void SetReadyToSpawn()
	{
		readyToSpawn = true;
	}
	
	/// <summary>
	/// Level-up buttons show only while skill points remain. Each skill bar shows its level as a
	/// fraction of the maximum, so level 2 of 4 reads 0.5.
	/// </summary>
	void RefreshLevelLabel(){
		NetHealthManager.UpdateLevel(levelCurrent);
		if(!isPlayer) return;
		GameObject.Find("LevelLabel").guiText.text = levelCurrent.ToString();
		foreach(GameObject button in levelUpButton) button.SetActive(skillPoints > 0);
		for(int i = 0; i < skillLevelBar.Length; i++)
			skillLevelBar[i].Value = (float)skillController.skillLevels[i] / skillController.maxSkillLevels[i];
	}
	
	/// <summary>
	/// Sent by the server to the owner after an XP change. It carries the XP, the next threshold
	/// and the orbs in one message.
	/// </summary>
	[RPC]
	public void SetNewXpOrb(float newCurr, float nextLevel, float currOrbs){
		xpCurrent = newCurr;
		xpNextLevel = nextLevel;
		this.currOrbs = currOrbs;
		RefreshXPLabel();
		RefreshOrbLabel();
	}
	
	/// <summary>
	/// Adds to or replaces the orb count. On the server the result goes to the owner as a whole
	/// number with overwrite set, so the owner's copy matches. On the owner, SetOrbsRPC lands back
	/// here but sends nothing, because that peer is not the server.
	/// </summary>
	public void SetOrbs(float Orbs, bool overwrite) {
		currOrbs = overwrite ? Orbs : currOrbs + Orbs;
		RefreshOrbLabel();
		if(uLink.Network.isServer) nv.RPC("SetOrbsRPC", nv.owner, (int)currOrbs, true);
	}
	
	//*************
	//***Store ****
	//*************
	[RPC]
	void StunEffect(){
		// Setting the steering speed to zero halts movement; the particle child is found once and
		// then cached.
		if(steeringAgent) steeringAgent.m_speed = 0;
		if(!stunEffect) stunEffect = myTransform.Find("StunEffect");
		if(stunEffect) stunEffect.particleEmitter.Emit();
	}
	
	/// <summary>
	/// A client asks the server; a server or offline game handles the purchase directly.
	/// </summary>
	public void BuyItemClient(int indexStoreItem, int price){
		if(uLink.Network.isClient) nv.RPC("BuyItemServer", uLink.RPCMode.Server, indexStoreItem, price);
		else BuyItemServer(indexStoreItem, price);
	}
	
	[RPC]
	void BuyItemServer(int indexStoreItem, int price){
		// Only the server spends orbs, and only those the hero has.
		bool buyed = currOrbs >= price;
		if(buyed) SetOrbs(-price, false);
		// The verdict and item index go back to the owner. A peer that is not the server answers
		// itself locally.
		if(uLink.Network.isServer) nv.RPC("BuyItemResponse", nv.owner, buyed, indexStoreItem, price);
		else BuyItemResponse(buyed, indexStoreItem, price);
	}
	
	[RPC]
	void BuyItemResponse(bool buyed, int indexStoreItem, int price){
		MultiPlayerStoreManager store = MultiPlayerStoreManager.instance;
		if(buyed) skillController.CreateItem(indexStoreItem, store.iSelectedSlot);
		else store.NotEnoughOrbsPopUp();
		store.UpdateCash();
	}
	
	[RPC]
	void SetOrbsRPC(int Orbs, bool overwrite){
		SetOrbs(Orbs, overwrite);
	}
	
	public void RefreshXPLabel()
	{
		if(!isPlayer) return;
		// For example, 150 XP of 300 fills half the bar and reads 150/300.
		xpBar.Value = xpCurrent / xpNextLevel;
		GameObject.Find("XPLabel").guiText.text = (int)xpCurrent + "/" + (int)xpNextLevel;
	}
	
	public void RefreshOrbLabel()
	{
		if(isPlayer) GameObject.Find("OrbLabel").guiText.text = ((int)currOrbs).ToString();
	}
	
	public void RefreshHPLabel()
	{
		// The health manager gets the buff separately, so its bar treats hpMax plus hpMaxBuff as
		// full.
		NetHealthManager.BuffHealth = hpMaxBuff;
		NetHealthManager.SetHp(hpMax, hpCurrent);
		if(!isPlayer || !hpBar) return;
		hpBar.Value = (float)hpCurrent / (hpMax + hpMaxBuff);
		GameObject.Find("HPLabel").guiText.text = hpCurrent + "/" + (hpMax + hpMaxBuff);
	}
	
	/// <summary>
	/// Rebuilds a hero at a given level from its base stats. Each IncreaseAttributes adds one
	/// level's increases, so level 4 applies three steps from level 1; health is then filled. Only
	/// the level number goes to the others, and they replay it through LevelUpUpdate.
	/// </summary>
	public void SetLevel(int level)
	{
		LoadHeroStats();
		levelCurrent = 1;
		while(levelCurrent < level) IncreaseAttributes();
		hpCurrent = hpMax + hpMaxBuff;
		RefreshLevelLabel();
		RefreshXPLabel();
		RefreshHPLabel();
		if(uLink.Network.isServer) nv.RPC("LevelUpUpdate", uLink.RPCMode.Others, (byte)levelCurrent);
	}
	
	/// <summary>
	/// A real level-up: unlike IncreaseAttributes, it also grants a skill point, plays the sound
	/// and flags the level message.
	/// </summary>
	public void IncreaseLevel()
	{
		IncreaseAttributes();
		skillPoints++;
		bLeveledUp = true;
		soundEffect.PlayOneShot(levelUpAudio);
		RefreshLevelLabel();
		RefreshXPLabel();
		RefreshHPLabel();
		if(uLink.Network.isServer) nv.RPC("LevelUpUpdate", uLink.RPCMode.Others, (byte)levelCurrent);
	}
	
	/// <summary>
	/// The receiver catches up one level at a time, so a jump of several levels grants a skill
	/// point for each.
	/// </summary>
	[RPC]
	public void LevelUpUpdate(byte levelCurr)
	{
		while(levelCurrent < levelCurr) IncreaseLevel();
	}
	
	/// <summary>
	/// Current health rises by the same amount as hpMax, so a level-up adds health instead of
	/// leaving a gap to the new maximum.
	/// </summary>
	public void IncreaseStats()
	{
		hpMax += hpMaxIncreasePerLevel;
		hpCurrent += hpMaxIncreasePerLevel;
		damage += damageIncreasePerLevel;
		armor += armorIncreasePerLevel;
		movement += movementIncreasePerLevel;
		abilityRegeneration += abilityRegenerationIncreasePerLevel;
		attackRange += attackIncreasePerLevel;
		RefreshHpMax();
		RefreshDamage();
		RefreshMovement();
		RefreshAttackRange();
	}
	
	/// <summary>
	/// Marks every live buff expired and drops the queued ones. The flags make the next
	/// BuffBehaviour prune the list and recompute the totals back to zero.
	/// </summary>
	public void DebuffAll()
	{
		foreach(BuffAttributes buff in listBuffAttributes) buff.expired = true;
		tmpListBuffAttributes.Clear();
		refreshBuffList = true;
		refreshBuffs = true;
	}
	
	public void IncreaseAttributes()
	{
		levelCurrent++;
		IncreaseStats();
	}
	
	/// <summary>
	/// Brings a unit back to life. It restores its side's layer from myStringLayer, refills health
	/// and marks it valid again for the behaviour FSM.
	/// </summary>
	public void AwakeCharacter()
	{
		bAwakened = true;
		readyToSpawn = false;
		isDead = false;
		SetLayers(myStringLayer);
		StartHP();
		isValid.Value = true;
	}
	
	public void RefreshBuffs()
	{
		refreshBuffs = true;
	}
	
	public void ChangeUI(){
		hpBar = GameObject.Find("HPBar").GetComponent<UIProgressBar>();
		xpBar = GameObject.Find("XPBar").GetComponent<UIProgressBar>();
		levelUpButton = new GameObject[cooldownSkills.Length];
		skillLevelBar = new UIProgressBar[cooldownSkills.Length];
		for(int i = 0; i < cooldownSkills.Length; i++){
			levelUpButton[i] = GameObject.Find("LevelUpButton" + i);
			skillLevelBar[i] = GameObject.Find("SkillLevelBar" + i).GetComponent<UIProgressBar>();
		}
		itemCooldownBar = new UIProgressBar[cooldownItems.Length];
		for(int i = 0; i < cooldownItems.Length; i++)
			itemCooldownBar[i] = GameObject.Find("ItemCooldownBar" + i).GetComponent<UIProgressBar>();
		RefreshLevelLabel();
		RefreshXPLabel();
		RefreshHPLabel();
	}
	
	void Update()
	{
		// Runs on every peer; the countdown uses the time that SetClientDeadTime stored.
		if(isDead) spawnContClient = Mathf.Max(0, nextTimeContClient - Time.time);
		CheckLevelUpMessages();
	}
	
	//*************
	void FixedUpdate()
	{
		// Cooldowns tick on every peer, so the bars move locally. Each bar shows the fraction
		// left: 3 s remaining of a 12 s cooldown reads 0.25.
		for(int i = 0; i < cooldownToCast.Length; i++){
			if(cooldownToCast[i] <= 0) continue;
			cooldownToCast[i] = Mathf.Max(0, cooldownToCast[i] - Time.deltaTime);
			if(cooldownBar[i]) cooldownBar[i].Value = cooldownToCast[i] / cooldownSkills[i];
		}
		for(int i = 0; i < cooldownToUseItem.Length; i++){
			if(cooldownToUseItem[i] <= 0) continue;
			cooldownToUseItem[i] = Mathf.Max(0, cooldownToUseItem[i] - Time.deltaTime);
			if(itemCooldownBar != null) itemCooldownBar[i].Value = cooldownToUseItem[i] / cooldownItems[i];
		}
		// Below this point the code is server-only. A dead hero respawns once its timer has
		// passed, and buffs and effects are not processed while the unit is dead.
		if(uLink.Network.isClient) return;
		if(isDead){
			if(characterType == CharacterType.Hero && Time.time >= nextRespawnHero) RespawnHero();
			return;
		}
		BuffBehaviour();
		HealthOverTimeBehaviour();
	}
	
	/// <summary>
	/// Applies a health change, where negative values are damage. Armour lowers damage but never
	/// turns it into healing: -30 with armour 10 becomes -20, and -5 with armour 10 becomes 0.
	/// Invincibility blocks damage unless ignoreInvincibility is set. Health is clamped between 0
	/// and the buffed maximum. aggressorIndex is a slot in NetAIStats.matchPlayers, or -1 when no
	/// hero is responsible.
	/// </summary>
	public void SetCurrentHealth(int hpValue, int aggressorIndex, bool ignoreArmor, bool ignoreInvincibility)
	{
		if(isDead || (hpValue < 0 && isInvincible && !ignoreInvincibility)) return;
		if(hpValue < 0 && !ignoreArmor) hpValue = Mathf.Min(0, hpValue + (int)(armor + armorBuff));
		hpCurrent = Mathf.Clamp(hpCurrent + hpValue, 0, hpMax + hpMaxBuff);
		RefreshHPLabel();
		if(hpValue < 0) CheckDamagedMessages();
		if(hpCurrent > 0) return;
		// On death, every peer switches the unit to the Dead layer and plays the death effects,
		// and all buffs and effects end. myLastOpponent is set before NetAIStats is told, so its
		// area reward leaves out the killer, who is paid in full below.
		isDead = true;
		totalDead++;
		isValid.Value = false;
		SetMortoLayer();
		nv.RPC("SetMortoLayer", uLink.RPCMode.Others);
		nv.RPC("PlayDeathSound", uLink.RPCMode.Others);
		DebuffAll();
		foreach(EffectHealthOverTime effect in listHealthOverTime) effect.expired = true;
		refreshHealthOverTimeList = true;
		NetAttributesController killer = aggressorIndex >= 0 ? netAIStats.matchPlayers[aggressorIndex] : null;
		myLastOpponent = killer ? killer.gameObject : null;
		float xp = 0, bonusGold = 0, orbs = 0;
		if(characterType == CharacterType.Hero){
			netAIStats.SetDeadHero(gameObject);
			xp = netAIStats.xpPerHero; bonusGold = netAIStats.goldPerHero; orbs = netAIStats.orbPerHero;
			// Heroes respawn later from FixedUpdate; minions leave the map and are marked ready to
			// spawn again.
			nextRespawnHero = Time.time + respawnHero;
		}else if(characterType == CharacterType.Minion){
			netAIStats.SetDeadMinion(gameObject);
			xp = netAIStats.xpPerMinion; bonusGold = netAIStats.goldPerMinion; orbs = netAIStats.orbPerMinion;
			MoveFarAway();
		}else if(characterType == CharacterType.Tower){
			netAIStats.SetDeadTower(gameObject);
			xp = netAIStats.xpPerTower; bonusGold = netAIStats.goldPerTower; orbs = netAIStats.orbPerTower;
		}else
			netAIStats.SetMatchWin(myLayer == blueStructureLayer ? redLayer : blueLayer);
		if(killer){
			killer.SetCurrentXP(xp);
			killer.gold += bonusGold;
			killer.SetOrbs(orbs, false);
		}
	}
	
	[RPC]
	public void PlayDeathSound()
	{
		soundEffect.PlayOneShot(deathAudio);
		DeathFX();
	}
	
	/// <summary>
	/// Aims the behaviour at the first waypoint of its side's route and resets the progress counter
	/// that NetLaneWaypoint advances.
	/// </summary>
	public void StartLane(GameObject lane)
	{
		NetLaneWaypointController waypoints = lane.GetComponent<NetLaneWaypointController>();
		laneWayPoint = 0;
		behavior.FsmVariables.GetFsmGameObject("target").Value = (myLayer == blueLayer ? waypoints.blueWaypoints : waypoints.redWaypoints)[0];
	}
	
	public void StartCharacterModel()
	{
		SetCharacterModelPlayMaker();
		SetSkin();
	}
	
	/// <summary>
	/// Player heroes use the player FSM when one is set. isValid and damage are bound from the
	/// chosen FSM, so this must run before RefreshDamage or AwakeCharacter.
	/// </summary>
	public void SetCharacterModelPlayMaker(){
		if(isPlayer && behaviorPlayer) behavior = behaviorPlayer;
		isValid = behavior.FsmVariables.GetFsmBool("isValid");
		FSMDamage = behavior.FsmVariables.GetFsmInt("damage");
	}
	
	void StartHP()
	{
		hpCurrent = hpMax + hpMaxBuff;
		NetHealthManager.StartHealth(hpCurrent);
		NetHealthManager.ShowHealthBar();
		RefreshHPLabel();
	}
	
	[RPC]
	void RespawnHeroClient()
	{
		NetRespawnHero();
		PlayRespawAudio();
	}
	
	/// <summary>
	/// FSM variables are bound first, and hero stats are loaded before health, damage and ranges
	/// are applied from them.
	/// </summary>
	void Start()
	{
		StartCharacterModel();
		if(characterType == CharacterType.Hero) LoadHeroStats();
		SetLayers(myStringLayer);
		if(isPlayer) ChangeUI();
		StartHP();
		RefreshDamage();
		RefreshMovement();
		RefreshAttackRange();
		RefreshViewAndChaseRange();
		if(isPlayer) InvokeRepeating("PingToServer", 1, 1);
	}
	
	/// <summary>
	/// Server side of the respawn; the others repeat the move and play the sound through
	/// RespawnHeroClient.
	/// </summary>
	void RespawnHero()
	{
		NetRespawnHero();
		nv.RPC("RespawnHeroClient", uLink.RPCMode.Others);
	}
	
	[RPC]
	public void PlayRespawAudio()
	{
		soundEffect.PlayOneShot(respawAudio);
	}
	
	public void RefreshHpMax()
	{
		// Keeps current health within the maximum, which shrinks when a health buff ends.
		hpCurrent = Mathf.Min(hpCurrent, hpMax + hpMaxBuff);
		RefreshHPLabel();
	}
	
	public void RefreshDamage()
	{
		// The FSM takes damage as an int: a base of 12.7 with a buff of 3 gives 15.
		FSMDamage.Value = (int)damage + damageBuff;
	}
	
	public void RefreshMovement()
	{
		// Speed never goes below zero, however strong the slows. It reaches the steering agent
		// when a path request succeeds.
		movementTotal = Mathf.Max(0, movement + movementBuff);
	}
	
	public void RefreshAttackRange()
	{
		if(myAttackRange) myAttackRange.radius = attackRange + attackRangeBuff;
	}
	
	public void RefreshViewAndChaseRange()
	{
		if(myViewRange) myViewRange.radius = viewRange;
	}
	
	/// <summary>
	/// Starts a skill cooldown and records its length, which FixedUpdate uses as the bar's full
	/// value.
	/// </summary>
	public void SetCooldown(int indexSkill, float coollingTime)
	{
		cooldownSkills[indexSkill] = coollingTime;
		cooldownToCast[indexSkill] = coollingTime;
		if(cooldownBar[indexSkill]) cooldownBar[indexSkill].Value = 1;
	}
	
	public void SetCooldownItem(int indexItem, float coollingTime)
	{
		cooldownItems[indexItem] = coollingTime;
		cooldownToUseItem[indexItem] = coollingTime;
		if(itemCooldownBar != null) itemCooldownBar[indexItem].Value = 1;
	}
	
	/// <summary>
	/// Caches components, layer numbers and the position used for respawn when no spawnPoint is
	/// set. The range colliders are optional children named AttackRange and ViewRange.
	/// </summary>
	void Awake()
	{
		myTransform = transform;
		firstPosition = myTransform.position;
		nv = GetComponent<uLinkNetworkView>();
		blueLayer = LayerMask.NameToLayer("BlueSide");
		redLayer = LayerMask.NameToLayer("RedSide");
		blueStructureLayer = LayerMask.NameToLayer("BlueStructures");
		redStructureLayer = LayerMask.NameToLayer("RedStructures");
		mortoLayer = LayerMask.NameToLayer("Dead");
		netAIStats = FindObjectOfType<NetAIStats>();
		steeringAgent = GetComponent<SteeringAgentComponent>();
		skinsList = new List<SkinAttributes>(GetComponentsInChildren<SkinAttributes>(true));
		Transform range = myTransform.Find("AttackRange");
		if(range) myAttackRange = range.GetComponent<SphereCollider>();
		range = myTransform.Find("ViewRange");
		if(range) myViewRange = range.GetComponent<SphereCollider>();
	}
	
	public void SetLayers(string sLayer)
	{
		myStringLayer = sLayer;
		myLayer = LayerMask.NameToLayer(sLayer);
		gameObject.layer = myLayer;
		// The server repeats the change on the other peers through the SetLayer RPC.
		if(uLink.Network.isServer) nv.RPC("SetLayer", uLink.RPCMode.Others, sLayer);
	}
	
	
	/// <summary>
	/// Attaches the local player's target marker to netOpponent: the tower marker, the source
	/// marker or the enemy marker, chosen by the opponent's type. The markers are found once under
	/// ancora1 by side name, and DisableOpponentFeedback puts them back there.
	/// </summary>
	[RPC]
	public void SetOpponentFeedback(){
		if(!isPlayer || !ancora1 || !netOpponent) return;
		DisableOpponentFeedback();
		if(!enemyFeedback){
			string side = myLayer == blueLayer ? "Blue" : "Red";
			enemyFeedback = ancora1.Find(side + "EnemyFeedback");
			sourceFeedback = ancora1.Find(side + "SourceFeedback");
			towerFeedback = ancora1.Find(side + "TowerFeedback");
		}
		CharacterType type = netOpponent.GetComponent<NetAttributesController>().characterType;
		feedbackTransform = type == CharacterType.Tower ? towerFeedback : type == CharacterType.Source ? sourceFeedback : enemyFeedback;
		feedbackTransform.parent = netOpponent.transform;
		feedbackTransform.localPosition = Vector3.zero;
		feedbackTransform.gameObject.SetActive(true);
		targetOpponent = netOpponent;
	}
	
	public void DisableOpponentFeedback()
	{
		targetOpponent = null;
		if(!feedbackTransform) return;
		feedbackTransform.gameObject.SetActive(false);
		feedbackTransform.parent = ancora1;
	}
	
	/// <summary>
	/// A client forwards the request. The server applies it only if a point is left and the skill
	/// is below its maximum, then repeats it on the others, so a refused request changes nothing on
	/// any peer.
	/// </summary>
	[RPC]
	public void IncreaseSkillLevel(int index)
	{
		if(uLink.Network.isClient){
			nv.RPC("IncreaseSkillLevel", uLink.RPCMode.Server, index);
			return;
		}
		if(skillPoints <= 0 || skillController.skillLevels[index] >= skillController.maxSkillLevels[index]) return;
		UpdateSkillLevelUp(index);
		nv.RPC("UpdateSkillLevelUp", uLink.RPCMode.Others, index);
	}
	
	[RPC]
	void UpdateSkillLevelUp(int index)
	{
		skillPoints--;
		skillController.skillLevels[index]++;
		resetSkill[index] = true;
		RefreshLevelLabel();
	}
	
	/*********************************/
	/////// Shots and attacks //////
	/*********************************/
	
	public void ServerShot()
	{
		// Projectiles are reused in turn: with totalAmmunition 3 the shots use slots 0, 1, 2, 0
		// and so on. Each starts at PivotTop and homes on the current target.
		NetAmmunition ammunition = lstAmmunition[shootIndex];
		shootIndex = (shootIndex + 1) % totalAmmunition;
		ammunition.transform.position = PivotTop.position;
		ammunition.target = target.transform;
		ammunition.gameObject.SetActive(true);
		ammunition.activated = true;
		hasShot = true;
	}
	
	
	
	/// <summary>
	/// Index 0 plays the first attack sound; any other index plays the second.
	/// </summary>
	public void PlayAttackSound(int index)
	{
		(index == 0 ? attackSound1 : attackSound2).Play();
	}
	
	public void Attack(int idxSound, bool isRangedObsolete)
	{
		// Ranged attackers fire a projectile that deals damage on arrival. Melee damage lands at
		// once, and the target's armour is applied in SetCurrentHealth.
		if(cannotAttack || !target) return;
		PlayAttackSound(idxSound);
		if(isRanged){
			RangedAttack();
			return;
		}
		target.GetComponent<NetAttributesController>().SetCurrentHealth(-((int)damage + damageBuff), characterType == CharacterType.Hero ? matchIndex : -1, false, false);
	}
	
	public void RangedAttack()
	{
		if(!uLink.Network.isClient) ServerShot();
	}
	
	void CheckDeathMessages()
	{
		if(playable && uLink.Network.isClient)
			NetSceneInitializer.instance.ShowMessage(sName + " was killed", myLayer == blueLayer ? Color.blue : Color.red);
	}
	
	
	//minimapAttacked Feedback
	
	void MinimapAttackedFeedback()
	{
		// Swaps the minimap renderers between the alert and original materials every half second.
		// There are six calls, with the alert on the even ones, and the last call restores the
		// original. The counter then returns to zero, so Eventz can start a new round.
		foreach(Renderer r in GetComponentsInChildren<Renderer>()){
			if(r.gameObject.layer != LayerMask.NameToLayer("Minimap")) continue;
			if(!minimapOriginalMaterial) minimapOriginalMaterial = r.material;
			r.material = minimapFeedbackTimes % 2 == 0 ? minimapAlertMaterial : minimapOriginalMaterial;
		}
		if(++minimapFeedbackTimes < 6) Invoke("MinimapAttackedFeedback", 0.5f);
		else minimapFeedbackTimes = 0;
	}
	
	
	//Damager Claculations
	
	void CheckDamagedMessages()
	{
		// Only towers and sources raise alerts, and each one raises at most one per
		// feedbackTowerSourceAttackedInterval seconds.
		if(characterType != CharacterType.Tower && characterType != CharacterType.Source) return;
		if(lastTowerSourceAttackedTime > 0 && Time.time - lastTowerSourceAttackedTime < feedbackTowerSourceAttackedInterval) return;
		lastTowerSourceAttackedTime = Time.time;
		nv.RPC("Eventz", uLink.RPCMode.Others, (byte)characterType);
	}
	
	//Level up Calculations
	
	void CheckLevelUpMessages()
	{
		if(!bLeveledUp) return;
		bLeveledUp = false;
		if(isPlayer) NetSceneInitializer.instance.ShowMessage("Level " + levelCurrent, Color.yellow);
	}
	
	void DeathFX()
	{
		if(fxDeath) Instantiate(fxDeath, myTransform.position, myTransform.rotation);
	}
	/// <summary>
	/// Copies the hero's level-one stats; callers then level up from there.
	/// </summary>
	public void LoadHeroStats()
	{
		hpMax = heroStats.hpMax;
		hpMaxIncreasePerLevel = heroStats.hpMaxIncreasePerLevel;
		damage = heroStats.damage;
		damageIncreasePerLevel = heroStats.damageIncreasePerLevel;
		armor = heroStats.armor;
		armorIncreasePerLevel = heroStats.armorIncreasePerLevel;
		movement = heroStats.movement;
		movementIncreasePerLevel = heroStats.movementIncreasePerLevel;
		abilityRegeneration = heroStats.abilityRegeneration;
		abilityRegenerationIncreasePerLevel = heroStats.abilityRegenerationIncreasePerLevel;
		attackRange = heroStats.attackRange;
		attackIncreasePerLevel = heroStats.attackIncreasePerLevel;
	}
	void OnSteeringRequestSucceeded()
	{
	}
	void OnPathRequestSucceeded()
	{
		steeringAgent.m_speed = movementTotal;
	}
	/// <summary>
	/// Levels up as often as the XP allows and keeps the remainder. Example: 250 XP gained, 100
	/// needed, factor 1.5. The first level-up leaves 150 and sets the next threshold to 150. The
	/// second leaves 0 and sets the threshold to 225.
	/// </summary>
	public void SetCurrentXP(float bonusXP)
	{
		xpCurrent += bonusXP;
		xpTotalAmount += bonusXP;
		while(xpCurrent >= xpNextLevel){
			xpCurrent -= xpNextLevel;
			xpNextLevel *= XpPowerPerLevel;
			IncreaseLevel();
		}
		RefreshXPLabel();
		if(uLink.Network.isServer) nv.RPC("SetNewXpOrb", nv.owner, xpCurrent, xpNextLevel, currOrbs);
	}
	public void ReturnToAltar(bool showMessage)
	{
	}
	
	void MoveFarAway()
	{
		// Dead minions are parked far below the map until they spawn again.
		myTransform.position = new Vector3(0, -1000, 0);
		SetReadyToSpawn();
	}
	
	/// <summary>
	/// Runs on the other peers. It flashes the minimap unless a flash is already running. It shows
	/// a text only to a local hero on the attacked structure's side; the byte is the CharacterType,
	/// so the text reads, for example, "Your tower is under attack".
	/// </summary>
	[RPC]
	void Eventz(byte eventIdx, uLink.NetworkMessageInfo info)
	{
		if(minimapFeedbackTimes == 0) MinimapAttackedFeedback();
		NetAttributesController hero = NetInputController.instance ? NetInputController.instance.heroInfo : null;
		if(hero && hero.myLayer == (myLayer == blueStructureLayer ? blueLayer : redLayer))
			NetSceneInitializer.instance.ShowMessage("Your " + ((CharacterType)eventIdx).ToString().ToLower() + " is under attack", Color.red);
	}
	
	
	void NetRespawnHero()
	{
		myTransform.position = spawnPoint ? spawnPoint.position : firstPosition;
		AwakeCharacter();
	}
	
	void uLink_OnSerializeNetworkView(uLink.BitStream stream, uLink.NetworkMessageInfo info)
	{
		// The writer sends the buffed maximum, and the reader stores it in hpMax; both sides must
		// keep this order.
		if(stream.isWriting){
			stream.Write(hpCurrent);
			stream.Write(hpMax + hpMaxBuff);
		}else{
			hpCurrent = stream.Read<int>();
			hpMax = stream.Read<int>();
			RefreshHPLabel();
		}
	}
	
	void uLink_OnSerializeNetworkViewOwner(uLink.BitStream stream, uLink.NetworkMessageInfo info)
	{
		// The owner's stream carries the shared health fields first, then gold and skill points,
		// in the same order on both sides.
		uLink_OnSerializeNetworkView(stream, info);
		if(stream.isWriting){
			stream.Write(gold);
			stream.Write(skillPoints);
		}else{
			gold = stream.Read<float>();
			skillPoints = stream.Read<int>();
		}
	}
	
	[RPC]
	void SetLayer(string layer)
	{
		SetLayers(layer);
	}
	
	[RPC]
	void TimeOver()
	{
		NetSceneInitializer.instance.OnTimeOver();
	}
	
	[RPC]
	void SetMortoLayer()
	{
		// Runs locally on the server and by RPC elsewhere. Only the GameObject's layer changes;
		// myLayer keeps the side.
		isDead = true;
		gameObject.layer = mortoLayer;
		NetHealthManager.HideHealthBar();
		SetClientDeadTime();
		CheckDeathMessages();
	}
	
	//**************************
	// Alchemist's Altar      //
	//**************************
	[RPC]
	void StartRegenerationAnimation(){
		Transform regeneration = myTransform.Find("Regeneration");
		if(regeneration) regeneration.particleEmitter.emit = true;
	}
	
	[RPC]
	void StopRegenerationAnimation(){
		Transform regeneration = myTransform.Find("Regeneration");
		if(regeneration) regeneration.particleEmitter.emit = false;
	}
	
	//*************************
	// Start  Of MatchMaking  //
	//*************************
	
	
	public void SetSkin()
	{
		// skinIndex must be a valid index into the SkinAttributes found under this object,
		// inactive ones included.
		foreach(Renderer r in heroRenderer) r.material = skinsList[skinIndex].skinMaterial;
	}
	
	public void SetMatchIndex(int index){
		matchIndex = index;
		nv.RPC("SyncMatchID", uLink.RPCMode.Others, index);
	}
	
	[RPC]
	void SyncMatchID(int index){
		matchIndex = index;
	}
	
	public void SetAccountID(string ID){
		accountID = ID;
		nv.RPC("SyncAccountID", uLink.RPCMode.Others, ID);
	}
	
	[RPC]
	void SyncAccountID(string ID){
		accountID = ID;
	}
	
	public void DecreaseFreeMatchOrCrystal(){
		// Asks the lobby server, if this scene has one, to record the match spend for this
		// account.
		LobbyGameServer lobby = FindObjectOfType<LobbyGameServer>();
		if(lobby) lobby.ConfirmMatchSpend(accountID);
	}
	
	[RPC]
	void ConfirmFreeMatchSpended(){
	}
	
	[RPC]
	void QuitMatch(){
		connection_status = Connection_Status.QUIT;
	}
	
	[RPC]
	void BackgroundedApplication(bool paused){
		connection_status = paused ? Connection_Status.BACKGROUNDED : Connection_Status.CONNECTED;
	}
	
	/// <summary>
	/// Heartbeat: the player's peer pings each second, and each ping pushes the server's
	/// Disconnection deadline 10 seconds later. Ten seconds without a ping therefore mark the
	/// player as disconnected.
	/// </summary>
	void PingToServer() {
		nv.RPC("ConfirmPing", uLink.RPCMode.Server);
	}
	
	[RPC]
	void ConfirmPing() {
		CancelInvoke("Disconnection");
		Invoke("Disconnection", 10);
	}
	
	/// <summary>
	/// A player marked as quit or backgrounded keeps that status; only a connected one becomes
	/// LOST_CONNECTION. The owner is then told to disconnect.
	/// </summary>
	void Disconnection() {
		disconnected = true;
		if(connection_status == Connection_Status.CONNECTED) connection_status = Connection_Status.LOST_CONNECTION;
		nv.RPC("ForceDisconnect", nv.owner);
	}
	
	[RPC]
	void ForceDisconnect() {
		uLink.Network.Disconnect();
	}
	
	public void OnApplicationPause(bool paused){
		if(isPlayer) nv.RPC("BackgroundedApplication", uLink.RPCMode.Server, paused);
	}
	
	// Structures //
	public void SetTowerAttributes(int index){
		// The index selects one entry in each of TowerHp and TowerDamage; health is then filled to
		// the new maximum.
		hpMax = TowerHp[index];
		damage = TowerDamage[index];
		StartHP();
		RefreshDamage();
	}
	
	public void SetSourceAttributes(int index){
		hpMax = SourceHp[index];
		StartHP();
	}
	
	/// <summary>
	/// If a non-stackable buff with this ID is live, only its duration and aura state restart.
	/// Otherwise a new buff is queued. With applyBeforeFirstInterval its interval timer starts
	/// full, so its first step lands on the next BuffBehaviour rather than after
	/// applicationInterval seconds.
	/// </summary>
	public  void SetBuff(int ID, int casterIndex, GameObject buffer, BuffType buffType, float buffValue, EffectManagement buffManagement, float buffDuration, int applicationTimes, float applicationInterval, bool applyBeforeFirstInterval, bool isStackable){
		foreach(BuffAttributes old in listBuffAttributes)
			if(!isStackable && old.ID == ID && !old.expired){
				old.buffDurationTimer = 0;
				old.outrangedAura = false;
				return;
			}
		BuffAttributes buff = new BuffAttributes();
		buff.ID = ID;
		buff.casterIndex = casterIndex;
		buff.buffer = buffer;
		buff.buffType = buffType;
		buff.buffValue = buffValue;
		buff.buffManagement = buffManagement;
		buff.buffDuration = buffDuration;
		buff.applicationTimes = applicationTimes;
		buff.applicationInterval = applicationInterval;
		buff.applicationIntervalTimer = applyBeforeFirstInterval ? applicationInterval : 0;
		buff.isStackable = isStackable;
		tmpListBuffAttributes.Add(buff);
		refreshBuffList = true;
	}
	
	/// <summary>
	/// Only aura buffs and effects with this ID are marked; they expire on the next server tick.
	/// </summary>
	public  void OutOfEffectRange(int ID){
		foreach(BuffAttributes buff in listBuffAttributes)
			if(buff.ID == ID && buff.buffManagement == EffectManagement.Aura) buff.outrangedAura = true;
		foreach(EffectHealthOverTime effect in listHealthOverTime)
			if(effect.ID == ID && effect.effectManagement == EffectManagement.Aura) effect.outrangedAura = true;
	}
	
	void RefreshBuffList()
	{
		// Merging and pruning happen here, outside any loop over the list.
		listBuffAttributes.AddRange(tmpListBuffAttributes);
		tmpListBuffAttributes.Clear();
		listBuffAttributes.RemoveAll(buff => buff.expired);
		refreshBuffList = false;
	}
	
	/// <summary>
	/// Sums each live buff per type as its value times the steps applied. For example, two armour
	/// buffs of 5, one applied twice and one once, give armorBuff 15. Integer buffs are truncated
	/// after summing.
	/// </summary>
	void RefreshBuffValues()
	{
		refreshBuffs = false;
		float[] total = new float[7];
		foreach(BuffAttributes buff in listBuffAttributes)
			if(!buff.expired) total[(int)buff.buffType] += buff.buffValue * buff.applicationTimesCounter;
		hpMaxBuff = (int)total[(int)BuffType.HealthBuff];
		armorBuff = (int)total[(int)BuffType.ArmorBuff];
		damageBuff = (int)total[(int)BuffType.DamageBuff];
		movementBuff = total[(int)BuffType.MovementBuff];
		abilityRegenerationBuff = total[(int)BuffType.AbilityRegenerationBuff];
		attackRangeBuff = total[(int)BuffType.AttackRangeBuff];
		RefreshHpMax();
		RefreshDamage();
		RefreshMovement();
		RefreshAttackRange();
	}
	
	/// <summary>
	/// Each buff gains a step every applicationInterval until it reaches applicationTimes. A
	/// Duration buff expires after buffDuration and an Aura buff once it is out of range. Totals
	/// are recomputed only when something changed.
	/// </summary>
	void BuffBehaviour()
	{
		if(refreshBuffList) RefreshBuffList();
		foreach(BuffAttributes buff in listBuffAttributes){
			if(buff.applicationTimesCounter < buff.applicationTimes){
				buff.applicationIntervalTimer += Time.deltaTime;
				if(buff.applicationIntervalTimer >= buff.applicationInterval){
					buff.applicationIntervalTimer = 0;
					buff.applicationTimesCounter++;
					refreshBuffs = true;
				}
			}
			buff.buffDurationTimer += Time.deltaTime;
			if((buff.buffManagement == EffectManagement.Duration && buff.buffDurationTimer >= buff.buffDuration)
				|| (buff.buffManagement == EffectManagement.Aura && buff.outrangedAura)){
				buff.expired = true;
				refreshBuffList = true;
				refreshBuffs = true;
			}
		}
		if(refreshBuffs) RefreshBuffValues();
	}
	
	public void RemoveBuff(int ID)
	{
		foreach(BuffAttributes buff in listBuffAttributes)
			if(buff.ID == ID) buff.expired = true;
		refreshBuffList = true;
		refreshBuffs = true;
	}
	
	//****** Health Over Time *******
	List<EffectHealthOverTime> listHealthOverTime = new List<EffectHealthOverTime>();
	List<EffectHealthOverTime> tmpListHealthOverTime = new List<EffectHealthOverTime>();
	bool refreshHealthOverTimeList;
	
	public void RemoveHOT(int ID){
		RemoveHealthOverTime(ID);
	}
	
	public void SetHealthOverTime(int ID, int casterIndex, GameObject caster, EffectManagement effectManagement, float effectValue, float effectIncrease, int applicationTimes, 
		float applicationInterval, float effectDuration, bool ignoreArmor, bool ignoreInvincibility, bool applyBeforeFirstInterval, bool isStackable)
	{
		// A non-stackable effect whose ID is live restarts its time and tick count instead of
		// adding a copy; its value keeps any increase already applied.
		foreach(EffectHealthOverTime old in listHealthOverTime)
			if(!isStackable && old.ID == ID && !old.expired){
				old.effectDurationTimer = 0;
				old.applicationTimesCounter = 0;
				old.outrangedAura = false;
				return;
			}
		EffectHealthOverTime effect = new EffectHealthOverTime();
		effect.ID = ID;
		effect.casterIndex = casterIndex;
		effect.caster = caster;
		effect.effectManagement = effectManagement;
		effect.effectValue = effectValue;
		effect.effectIncrease = effectIncrease;
		effect.applicationTimes = applicationTimes;
		effect.applicationInterval = applicationInterval;
		effect.applicationIntervalTimer = applyBeforeFirstInterval ? applicationInterval : 0;
		effect.effectDuration = effectDuration;
		effect.ignoreArmor = ignoreArmor;
		effect.ignoreInvincibility = ignoreInvincibility;
		effect.isStackable = isStackable;
		tmpListHealthOverTime.Add(effect);
		refreshHealthOverTimeList = true;
	}
	
	/// <summary>
	/// Each tick calls SetCurrentHealth with the caster as aggressor, so a damaging effect that
	/// kills pays its caster.
	/// </summary>
	void HealthOverTimeBehaviour()
	{
		if(refreshHealthOverTimeList) RefreshHealthOverTimeList();
		foreach(EffectHealthOverTime effect in listHealthOverTime){
			if(effect.expired) continue;
			effect.applicationIntervalTimer += Time.deltaTime;
			effect.effectDurationTimer += Time.deltaTime;
			if(effect.applicationIntervalTimer >= effect.applicationInterval){
				effect.applicationIntervalTimer = 0;
				effect.applicationTimesCounter++;
				SetCurrentHealth((int)effect.effectValue, effect.casterIndex, effect.ignoreArmor, effect.ignoreInvincibility);
				effect.effectValue += effect.effectIncrease;
			}
			// A Duration effect ends on time. Any other effect ends after applicationTimes ticks
			// when that is above zero, and an aura also ends once out of range.
			if((effect.effectManagement == EffectManagement.Duration && effect.effectDurationTimer >= effect.effectDuration)
				|| (effect.effectManagement != EffectManagement.Duration && effect.applicationTimes > 0 && effect.applicationTimesCounter >= effect.applicationTimes)
				|| (effect.effectManagement == EffectManagement.Aura && effect.outrangedAura)){
				effect.expired = true;
				refreshHealthOverTimeList = true;
			}
		}
	}
	
	void RefreshHealthOverTimeList()
	{
		listHealthOverTime.AddRange(tmpListHealthOverTime);
		tmpListHealthOverTime.Clear();
		listHealthOverTime.RemoveAll(effect => effect.expired);
		refreshHealthOverTimeList = false;
	}
	
	public void RemoveHealthOverTime(int ID)
	{
		foreach(EffectHealthOverTime effect in listHealthOverTime)
			if(effect.ID == ID) effect.expired = true;
		refreshHealthOverTimeList = true;
	}
}
