using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

/// <summary>
/// Networked per-unit state shared by heroes, minions, towers and sources: stats, per-level growth,
/// buffs, currency, cooldowns and UI links.
/// </summary>
public class NetAttributesController : uLink.MonoBehaviour
{
	const string TAG_MINION = "Minion";
	const string TAG_HERO = "Hero";
	
	//Character Type
	public FsmInt FSMDamage;
	/// <summary>
	/// The value of characterType decides which stat path applies; towers and sources also draw on
	/// TowerHp, TowerDamage and SourceHp.
	/// </summary>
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
	float XpPowerPerLevel;
	
	//Ability
	public float abilityRegeneration;
	public float abilityRegenerationIncreasePerLevel;
	public float abilityRegenerationBuff;
	public float abilityCurrent;
	
	//Aggression
	public float damage;
	public float damageIncreasePerLevel;
	/// <summary>
	/// damageBuff and armorBuff are ints while their base values are floats.
	/// </summary>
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
	/// Holds the unit's layer index; myStringLayer holds the same layer by name for passing over
	/// RPC.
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
	
	public float respawnHero;
	/// <summary>
	/// Absolute time of the next hero respawn, worked out from respawnHero.
	/// </summary>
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
	
	/// <summary>
	/// Tower or source attack warnings are shown at most once per this interval in seconds.
	/// </summary>
	float feedbackTowerSourceAttackedInterval = 30.0f; // 30 Seconds!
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
	
	/// <summary>
	/// One flag per skill slot, five slots in all.
	/// </summary>
	public bool[] resetSkill = new bool[5];
	
	//Attack audio
	public AudioSource attackSound1;
	public AudioSource attackSound2;
	
	public bool isDead;
	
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
	
	int minimapFeedbackTimes;
	int minimapFeedbackRepeated;
	
	/// <summary>
	/// QUIT, BACKGROUNDED and LOST_CONNECTION each mark a different way a player can leave the
	/// match.
	/// </summary>
	public enum Connection_Status { CONNECTED, QUIT, BACKGROUNDED, LOST_CONNECTION };
	public Connection_Status connection_status;
	
	bool disconnected;
	
	//****************
	// Structure    //
	//****************
	public int[] TowerHp;
	public int[] TowerDamage;
	public int[] SourceHp;
	
	public enum BuffType{ None, HealthBuff, ArmorBuff, DamageBuff, MovementBuff, AbilityRegenerationBuff, AttackRangeBuff};
	public enum EffectManagement { Aura, Duration, Permanent };
	
	/// <summary>
	/// One active buff. An Aura lasts while its source is in range, a Duration counts down
	/// buffDurationTimer, and a Permanent stays until removed.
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
		
		/// <summary>
		/// The counter tracks how many of applicationTimes have been applied, one each
		/// applicationInterval.
		/// </summary>
		public int 		      applicationTimes;
		public int 		      applicationTimesCounter;
		
		public float 		  applicationInterval;
		public float 		  applicationIntervalTimer;
		
		public bool 		  outrangedAura; // The attached object was not reached to permanent debuffing properly yet?
		
		public bool expired;
	}
	
	/// <summary>
	/// Health change applied over time; a negative effectValue damages and a positive one heals.
	/// </summary>
	public class EffectHealthOverTime
	{
		public int            ID;
		public int			  casterIndex;
		public GameObject     caster;
		
		public bool 		  isStackable;
		
		public float          effectValue; // + Positive Effects, - Negative Effects;
		
		/// <summary>
		/// Added to effectValue on each application, so the amount can grow or shrink from one tick
		/// to the next.
		/// </summary>
		public float          effectIncrease;
		
		
		public EffectManagement effectManagement;
		public float          effectDuration;
		public float 		  effectDurationTimer;
		
		public int 		      applicationTimes;
		public int 		      applicationTimesCounter;
		public float 		  applicationInterval; //this intervals only will happen during the effect;
		public float          applicationIntervalTimer;
		
		/// <summary>
		/// These flags let the effect skip armor or invincibility when it is applied.
		/// </summary>
		public bool ignoreArmor;
		public bool ignoreInvincibility;
		
		public bool outrangedAura; // True when the attached object was not found;
		
		public bool expired;
	}
	
	/// <summary>
	/// Changes are staged in tmpListBuffAttributes and merged when refreshBuffList is set, so the
	/// main list is never changed mid-loop.
	/// </summary>
	public List<BuffAttributes> listBuffAttributes = new List<BuffAttributes>();
	List<BuffAttributes> tmpListBuffAttributes = new List<BuffAttributes>();
	bool refreshBuffs;
	bool refreshBuffList;
	
	/// <summary>
	/// This property can only be set; it writes to XpPowerPerLevel.
	/// </summary>
	public float xpPowerPerLevel
	{
		set 
		{ 
		}
	}
	
	public void ActiveHeroRenderer(bool active){
	}

	public void SetClientDeadTime(){
	}
	
	public void DisableNet(){
	}
	
	public void SetReadyToSpawn()
	{
	}
	
	void RefreshLevelLabel(){
	}
	
	[RPC]
	public void SetNewXpOrb(float newCurr, float nextLevel, float currOrbs){
	}
	
	public void SetOrbs(float Orbs, bool overwrite) {
	}
	
	//*************
	//***Store ****
	//*************
	[RPC]
	void StunEffect(){
	}
	
	public void BuyItemClient(int indexStoreItem, int price){
	}
	
	[RPC]
	void BuyItemServer(int indexStoreItem, int price){
	}
	
	[RPC]
	void BuyItemResponse(bool buyed, int indexStoreItem, int price){
	}
	
	[RPC]
	void SetOrbsRPC(int Orbs, bool overwrite){
	}
	
	public void RefreshXPLabel()
	{
	}
	
	public void RefreshOrbLabel()
	{
	}
	
	public void RefreshHPLabel()
	{
	}
	
	public void SetLevel(int level)
	{
	}
	
	public void IncreaseLevel()
	{
	}
	
	[RPC]
	public void LevelUpUpdate(byte levelCurr)
	{
	}
	
	public void IncreaseStats()
	{
	}
	
	public void DebuffAll()
	{	
	}
	
	public void IncreaseAttributes()
	{
	}
	
	public void AwakeCharacter()
	{
	}
	
	public void RefreshBuffs()
	{
	}
	
	public void ChangeUI(){
	}
	
	void Update()
	{
	}
	
	//*************
	void FixedUpdate()
	{
	}
	
	/// <summary>
	/// A negative hpValue deals damage and a positive one heals; aggressorIndex names the unit that
	/// gets credit.
	/// </summary>
	public void SetCurrentHealth(int hpValue, int aggressorIndex, bool ignoreArmor, bool ignoreInvincibility)
	{
	}
	
	[RPC]
	public void PlayDeathSound()
	{
	}
	
	public void StartLane(GameObject lane)
	{
	}
	
	public void StartCharacterModel()
	{
	}
	
	public void SetCharacterModelPlayMaker(){
	}
	
	void StartHP()
	{
	}
	
	[RPC]
	void RespawnHeroClient()
	{
	}
	
	void Start()
	{
	}
	
	void RespawnHero()
	{
	}
	
	[RPC]
	public void PlayRespawAudio()
	{
	}
	
	public void RefreshHpMax()
	{
	}
	
	public void RefreshDamage()
	{
	}
	
	public void RefreshMovement()
	{
	}
	
	public void RefreshAttackRange()
	{
	}
	
	public void RefreshViewAndChaseRange()
	{
	}
	
	public void SetCooldown(int indexSkill, float coollingTime)
	{
	}
	
	public void SetCooldownItem(int indexItem, float coollingTime)
	{
	}
	
	void Awake()
	{
	}
	
	public void SetLayers(string sLayer)
	{
	}
	
	
	[RPC]
	public void SetOpponentFeedback(){
	}
	
	public void DisableOpponentFeedback()
	{
	}
	
	[RPC]
	public void IncreaseSkillLevel(int index)
	{
	}
	
	[RPC]
	void UpdateSkillLevelUp(int index)
	{
	}
	
	/*********************************/
	/////// Shots and attacks //////
	/*********************************/
	
	public void ServerShot()
	{
	}
	
	
	
	public void PlayAttackSound(int index)
	{
	}
	
	public void Attack(int idxSound, bool isRangedObsolete)
	{		
	}
	
	public void RangedAttack()
	{
	}
	
	void CheckDeathMessages()
	{
	}
	
	
	//minimapAttacked Feedback
	
	void MinimapAttackedFeedback()
	{
	}
	
	
	//Damager Claculations
	
	void CheckDamagedMessages()
	{
	}
	
	//Level up Calculations
	
	void CheckLevelUpMessages()
	{
	}
	
	void DeathFX()
	{
	}
	public void LoadHeroStats()
	{
	}
	void OnSteeringRequestSucceeded()
	{
	}
	void OnPathRequestSucceeded()
	{
	}
	public void SetCurrentXP(float bonusXP)
	{
	}
	public void ReturnToAltar(bool showMessage)
	{
	}
	
	void MoveFarAway()
	{
	}
	
	[RPC]
	void Eventz(byte eventIdx, uLink.NetworkMessageInfo info)
	{
	}
	
	
	void NetRespawnHero()
	{
	}
	
	void uLink_OnSerializeNetworkView(uLink.BitStream stream, uLink.NetworkMessageInfo info)
	{
	}
	
	void uLink_OnSerializeNetworkViewOwner(uLink.BitStream stream, uLink.NetworkMessageInfo info)
	{
	}
	
	[RPC]
	void SetLayer(string layer)
	{
	}
	
	[RPC]
	void SetMortoLayer()
	{
	}
	
	//**************************
	// Alchemist's Altar      //
	//**************************
	[RPC]
	void StartRegenerationAnimation(){
	}
	
	[RPC]
	void StopRegenerationAnimation(){
	}
	
	//*************************
	// Start  Of MatchMaking  //
	//*************************
	
	
	public void SetSkin()
	{
	}
	
	public void SetMatchIndex(int index){
	}
	
	[RPC]
	void SyncMatchID(int index){
	}
	
	public void SetAccountID(string ID){
	}
	
	[RPC]
	void SyncAccountID(string ID){
	}
	
	public void DecreaseFreeMatchOrCrystal(){
	}
	
	[RPC]
	void ConfirmFreeMatchSpended(){
	}
	
	[RPC]
	void QuitMatch(){
	}
	
	[RPC]
	void BackgroundedApplication(bool paused){
	}
	
	void PingToServer() {
	}
	
	[RPC]
	void ConfirmPing() {
	}
	
	void Disconnection() {
	}
	
	[RPC]
	void ForceDisconnect() {
	}
	
	public void OnApplicationPause(bool paused){
	}
	
	// Structures //
	public void SetTowerAttributes(int index){
	}
	
	public void SetSourceAttributes(int index){
	}
	
	/// <summary>
	/// applyBeforeFirstInterval applies the buff at once instead of waiting one interval;
	/// isStackable allows the same ID to be added more than once.
	/// </summary>
	public  void SetBuff(int ID, int casterIndex, GameObject buffer, BuffType buffType, float buffValue, EffectManagement buffManagement, float buffDuration, int applicationTimes, float applicationInterval, bool applyBeforeFirstInterval, bool isStackable){
	}
	
	public  void OutOfEffectRange(int ID){
	}
	
	void RefreshBuffList()
	{
	}
	
	void RefreshBuffValues()
	{
	}
	
	void BuffBehaviour()
	{
	}
	
	public void RemoveBuff(int ID)
	{
	}
	
	//****** Health Over Time *******
	List<EffectHealthOverTime> listHealthOverTime = new List<EffectHealthOverTime>();
	List<EffectHealthOverTime> tmpListHealthOverTime = new List<EffectHealthOverTime>();
	bool refreshHealthOverTimeList;
	
	public void RemoveHOT(int ID){
	}
	
	public void SetHealthOverTime(int ID, int casterIndex, GameObject caster, EffectManagement effectManagement, float effectValue, float effectIncrease, int applicationTimes, 
		float applicationInterval, float effectDuration, bool ignoreArmor, bool ignoreInvincibility, bool applyBeforeFirstInterval, bool isStackable)
	{
	}
	
	void HealthOverTimeBehaviour()
	{
	}
	
	void RefreshHealthOverTimeList()
	{
	}
	
	public void RemoveHealthOverTime(int ID)
	{
	}
}
