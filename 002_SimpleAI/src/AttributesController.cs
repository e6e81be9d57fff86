/*
 * Holds a character's combat stats, level, experience, gold, buffs and health-over-time effects,
 * and turns damage into death, rewards and respawn. Awake resolves layers, range colliders and the
 * PlayMaker FSM, loads hero stats and fills health; AwakeCharacter re-arms the character for a
 * match or a respawn. All damage and healing go through SetCurrentHealth, which applies armor and
 * invincibility; at zero health it marks the character destroyed, notifies AIStats and pays the
 * last opponent. FixedUpdate ticks skill cooldowns, the respawn timer and the two effect lists.
 * Both lists take new entries in a pending list, so the live list is never changed while it is
 * iterated.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

public class AttributesController : MonoBehaviour 
{
	const string TAG_MINION	= "Minion";
	const string TAG_HERO	= "Hero";
	const float RESPAWN_TIME	= 10;

	public enum CharacterType
	{
		Hero,
		Minion,
		Tower,
		Source
	}

	public	string	sName;
	public 	string	localizedName;
	public 	Rect	iconSmall;

	public	int 	hpMax;
	public  int		hpMaxIncreasePerLevel;
	public  int 	hpMaxBuff;
	public  int		hpCurrent;
	
	public float	damage;
	public float	damageIncreasePerLevel;
	public  int		damageBuff;

	public	float 	armor;
	public  float	armorIncreasePerLevel;
	public  int		armorBuff;
	
	public	float	movement;
	public  float	movementIncreasePerLevel;
	public float	movementBuff;
	
	public	float 	abilityRegeneration;
	public  float	abilityRegenerationIncreasePerLevel;
	public	float	abilityRegenerationBuff;
	public	float	abilityCurrent;

	public	float 	attackIncreasePerLevel;

	public	float	attackRangeBuff;
	private	SphereCollider	myAttackRange;
	private	SphereCollider	myViewRange;
	public	float	attackRange;
	public	float	viewRange;
	public	float	chaseRange;

	public	float	xpCurrent;
	public	float	xpNextLevel;
	public	float	xpPowerPerLevel;
	public	int		levelCurrent;
	public  bool	cannotAttack;
	public bool		isInvincible;
	public bool		isInvisible;
	public bool		disableSkills;
	public bool		isBoss;

	public AudioSource soundEffect;
	public AudioClip levelUpAudio;
	public AudioClip respawAudio;
	public AudioClip deathAudio;
	public AudioSource attackSound1;
	public AudioSource attackSound2;

	public HeroStats	heroStats;
	
	public int LaneNumber;
	public bool isPlayer;
	public GameObject target;
	
	
	public float[]	cooldownSkills;
	public float[]	cooldownToCast;
	public UIProgressBar[]	cooldownBar;

	private GameObject[] levelUpButton;
	private UIProgressBar[] skillLevelBar;
	
	int blueLayer;
	int redLayer;
	int blueStructureLayer;
	int redStructureLayer;
	int mortoLayer;
	
	public	int	myLayer;
	public	string	myStringLayer;
	
	public HealthManager healthManager;
	public PlayMakerFSM	behavior;
	public PlayMakerFSM	behaviorAI;
	public PlayMakerFSM	behaviorPlayer;
	SteeringAgentComponent steeringAgent;
	HutongGames.PlayMaker.FsmBool	isValid;
	
	public bool readyToSpawn;
	float	respawnHero;
	
	GameObject[] respawnBlackScreen;
	
	public int minionSide;
	
	Transform feedbackTransform;
	
	public HutongGames.PlayMaker.FsmInt FSMDamage;
	
	public CharacterType characterType;
	public	List<Ammunition> lstAmmunition;
	public int totalAmmunition;
	private int shootIndex;
	
	AIStats aiStats;
	
	public int 		laneWayPoint;
	public bool		bLeveledUp;
	public bool		bAwakened;

	public int		totalDead;
	
	private LaneWaypointController	laneA;
	private LaneWaypointController	laneB;
	private Transform myTransform;
	public		int		heroSlot;
	public		int 	tmpHeroSlot;
	public		bool	returningToAltar;

	public Transform		PivotTop;
	public Transform		PivotHead;
	public Transform		PivotRip;
	public Transform		PivotFeet;
	public Transform		PivotCamera;
	public Transform		cameraTarget;
	
	public Transform		fxDeath;
	public Material			minimapAlertMaterial;
    private Material        minimapOriginalMaterial;
	private Transform[]		heroIcons;
	private Transform		selectedSprite;
	private Transform		stunEffect;
	private	GameObject[]	levelSpriteParent;
	private	UIProgressBar	hpBar;
	private	UIProgressBar	xpBar;
	private Transform[]		skillSlots;
	
	public GameObject characterModel;

	public	int				nextUltimateSkill;

	public	int				skillPoints;
	
	
	
	
	public	SkillController	skillController;
	
	public	SkillController	mySkillManager { get { return skillController; } }
	
	public	float			gold;
	
	public	Skill			normalAttack;
	public	Skill			cSpell;
	public	Skill			tSpell;
	
	public	AttributesController m_entity { get { return this; } }
	
	public	bool			IsDestroyed;
	
	
	
	int random;
	
	[HideInInspector]
	public	List<Renderer>	heroRenderer;
	
	public	void ActiveHeroRenderer(bool active)
	{
		foreach(Renderer r in heroRenderer) r.enabled = active;
	}
	
	
	public	bool			mantainOpponent;
	public 	GameObject		myLastOpponent;
	public	Transform		ancora1;
	GameObject 				targetOpponent;
	
	Transform				enemyFeedback;
	Transform				sourceFeedback;
	Transform				towerFeedback;
	
	public 	Transform		spawnPoint;
	
	public	void 	SetReadyToSpawn()
	{
		readyToSpawn = true;
	}
	
	void RefreshLevelLabel()
	{
		if(!isPlayer) return;
		GameObject.Find("LevelLabel").guiText.text = levelCurrent.ToString();
		// Level-up buttons are shown while any skill point is unspent.
		foreach(GameObject button in levelUpButton) button.SetActive(skillPoints > 0);
	}
	
	public void RefreshXPLabel()
	{
		if(!isPlayer) return;
		xpBar.Value = xpCurrent / xpNextLevel;
		GameObject.Find("XPLabel").guiText.text = (int)xpCurrent + "/" + (int)xpNextLevel;
	}

	public void RefreshHPLabel()
	{
		healthManager.BuffHealth = hpMaxBuff;
		healthManager.SetHp(hpMax, hpCurrent);
		if(!isPlayer) return;
		CheckNearDeath();
		// The bar shows the fraction of the buffed maximum: for example, 150 of 200 + 50 gives
		// 0.6.
		hpBar.Value = (float)hpCurrent / (hpMax + hpMaxBuff);
		GameObject.Find("HPLabel").guiText.text = hpCurrent + "/" + (hpMax + hpMaxBuff);
	}
	
	public void SetLevel(int level)
	{
		// Rebuilds from level 1 on the base stats, then replays IncreaseAttributes once per level,
		// so SetLevel(4) applies three rounds of growth. Health is then refilled to the buffed
		// maximum.
		LoadHeroStats();
		levelCurrent = 1;
		while(levelCurrent < level) IncreaseAttributes();
		hpCurrent = hpMax + hpMaxBuff;
		RefreshLevelLabel();
		RefreshXPLabel();
		RefreshHPLabel();
	}
	
	public void IncreaseLevel()
	{
		IncreaseAttributes();
		// Unlike SetLevel, a gained level also grants a skill point, plays the level-up sound and
		// sets bLeveledUp.
		skillPoints++;
		bLeveledUp = true;
		soundEffect.PlayOneShot(levelUpAudio);
		RefreshLevelLabel();
		RefreshXPLabel();
		RefreshHPLabel();
	}

	public void IncreaseStats()
	{
		hpMax += hpMaxIncreasePerLevel;
		// Current health rises by the same amount as the maximum: for example, 80/100 with +20
		// becomes 100/120.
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
	
	public void DebuffAll()
	{
		// Buffs are only flagged here; they leave the list on the next BuffBehaviour, which also
		// recomputes the totals. Pending buffs that were never merged are dropped outright.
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
	
	public void AwakeCharacter ()
	{
		bAwakened = true;
		readyToSpawn = false;
		IsDestroyed = false;
		// Restores the stored layer name, undoing the Dead layer set on death.
		SetLayers(myStringLayer);
		StartHP();
		isValid.Value = true;
	}
	
	private float		feedbackTowerSourceAttackedInterval;
	private float		lastTowerSourceAttackedTime;
	
	[HideInInspector]
	public Renderer		shadow;

	public void	RefreshBuffs()
	{
		refreshBuffs = true;
	}

	public void	ChangeUI()
	{
		hpBar = GameObject.Find("HPBar").GetComponent<UIProgressBar>();
		xpBar = GameObject.Find("XPBar").GetComponent<UIProgressBar>();
		// Each skill gets one button and one bar, found by the names LevelUpButton0,
		// SkillLevelBar0 and so on. A missing SkillLevelBar object makes GetComponent throw on
		// null.
		levelUpButton = new GameObject[cooldownSkills.Length];
		skillLevelBar = new UIProgressBar[cooldownSkills.Length];
		for(int i = 0; i < cooldownSkills.Length; i++){
			levelUpButton[i] = GameObject.Find("LevelUpButton" + i);
			skillLevelBar[i] = GameObject.Find("SkillLevelBar" + i).GetComponent<UIProgressBar>();
		}
		RefreshLevelLabel();
		RefreshXPLabel();
		RefreshHPLabel();
	}

	void FixedUpdate()
	{
		for(int i = 0; i < cooldownToCast.Length; i++){
			// Cooldowns keep ticking even while the character is dead. The bar shows the fraction
			// remaining: 3 of 12 seconds left gives 0.25.
			if(cooldownToCast[i] <= 0) continue;
			cooldownToCast[i] = Mathf.Max(0, cooldownToCast[i] - Time.deltaTime);
			if(cooldownBar[i]) cooldownBar[i].Value = cooldownToCast[i] / cooldownSkills[i];
		}
		if(IsDestroyed){
			// Only heroes respawn. No dead character has its buffs or effects ticked.
			if(characterType == CharacterType.Hero && Time.time >= respawnHero) RespawnHero();
			return;
		}
		BuffBehaviour();
		HealthOverTimeBehaviour();
	}

	public void SetCurrentHealth(int hpValue, bool ignoreArmor)
	{
		SetCurrentHealth(hpValue, ignoreArmor, false);
	}

	public void SetCurrentHealth(int hpValue, bool ignoreArmor, bool ignoreInvincibility)
	{
		// Dead characters ignore every change. Invincibility blocks only damage, and only when the
		// caller does not override it.
		if(IsDestroyed || (hpValue < 0 && isInvincible && !ignoreInvincibility)) return;
		// Armor reduces each hit by a flat amount but never turns it into healing. A -30 hit
		// against armor 10 plus buff 5 becomes -15; against armor 40 it becomes 0.
		if(hpValue < 0 && !ignoreArmor) hpValue = Mathf.Min(0, hpValue + (int)(armor + armorBuff));
		// Health stays between 0 and the buffed maximum, so any overheal is lost.
		hpCurrent = Mathf.Clamp(hpCurrent + hpValue, 0, hpMax + hpMaxBuff);
		RefreshHPLabel();
		// Only damage that gets past armor triggers the tower and source alert; a hit fully
		// absorbed leaves hpValue at 0.
		if(hpValue < 0) CheckDamagedMessages();
		if(hpCurrent > 0) return;
		// On death the character moves from its side layer to the Dead layer, so sensors and
		// altars stop treating it as a unit. All its buffs and effects are expired.
		IsDestroyed = true;
		totalDead++;
		isValid.Value = false;
		gameObject.layer = mortoLayer;
		healthManager.HideHealthBar();
		DebuffAll();
		foreach(EffectHealthOverTime effect in listHealthOverTime) effect.expired = true;
		refreshHealthOverTimeList = true;
		soundEffect.PlayOneShot(deathAudio);
		DeathFX();
		// The reward goes to the last recorded opponent, which attacks and health-over-time
		// casters set. AIStats.SetBonus skips that opponent when paying nearby heroes, so it is
		// paid once.
		AttributesController killer = myLastOpponent ? myLastOpponent.GetComponent<AttributesController>() : null;
		float xp = 0, bonusGold = 0;
		if(characterType == CharacterType.Hero){
			aiStats.SetDeadHero(gameObject);
			if(ItemManager.instance) ItemManager.instance.CheckDeadHeros();
			xp = aiStats.xpPerHero; bonusGold = aiStats.goldPerHero;
			// The hero respawns at spawnPoint ten seconds from now; FixedUpdate checks the time.
			respawnHero = Time.time + RESPAWN_TIME;
		}else if(characterType == CharacterType.Minion){
			aiStats.SetDeadMinion(gameObject);
			xp = aiStats.xpPerMinion; bonusGold = aiStats.goldPerMinion;
			// Dead minions are parked far below the map and flagged readyToSpawn.
			MoveFarAway();
		}else if(characterType == CharacterType.Tower){
			aiStats.SetDeadTower(gameObject);
			xp = aiStats.xpPerTower; bonusGold = aiStats.goldPerTower;
		}else
			aiStats.SetMatchWin(myLayer == blueStructureLayer ? redLayer : blueLayer);
		if(killer){
			killer.SetCurrentXP(xp);
			killer.gold += bonusGold;
		}
	}

	public void StartLane(GameObject lane)
	{
		LaneWaypointController waypoints = lane.GetComponent<LaneWaypointController>();
		laneWayPoint = 0;
		// Resets the waypoint counter and heads for the first waypoint of this side's route. Only
		// the blue layer takes the blue route; every other layer takes the red one.
		behavior.FsmVariables.GetFsmGameObject("target").Value = (myLayer == blueLayer ? waypoints.blueWaypoints : waypoints.redWaypoints)[0];
	}
	
	void StartCharacterModel()
	{
		SetCharacterModelPlayMaker();
		SetSkin();
	}
	void SetCharacterModelPlayMaker()
	{
		// When both FSMs exist, the player flag picks one; otherwise the behavior assigned in the
		// inspector is kept.
		if(behaviorPlayer && behaviorAI) behavior = isPlayer ? behaviorPlayer : behaviorAI;
		// These FSM variables are looked up by name; RefreshDamage later writes into FSMDamage.
		isValid = behavior.FsmVariables.GetFsmBool("isValid");
		FSMDamage = behavior.FsmVariables.GetFsmInt("damage");
	}

	void StartHP()
	{
		hpCurrent = hpMax + hpMaxBuff;
		healthManager.StartHealth(hpCurrent);
		healthManager.ShowHealthBar();
		RefreshHPLabel();
	}

	public bool[]	resetSkill;
	
	public int skinIndex;
	
	void RespawnHero()
	{
		myTransform.position = spawnPoint.position;
		AwakeCharacter();
		if(ItemManager.instance) ItemManager.instance.CheckDeadHeros();
		soundEffect.PlayOneShot(respawAudio);
	}
	
	public		void 	RefreshHpMax()
	{
		// Lowering the maximum, as when a health buff expires, trims current health to fit.
		hpCurrent = Mathf.Min(hpCurrent, hpMax + hpMaxBuff);
		RefreshHPLabel();
	}
	
	public		void 	RefreshDamage()
	{
		// The FSM receives whole damage: 12.7 base plus a buff of 3 gives 15.
		FSMDamage.Value = (int)damage + damageBuff;
	}
	
	public		void 	RefreshMovement()
	{
		// Debuffs cannot push speed below zero. The value reaches the steering agent only when a
		// path request succeeds.
		movementTotal = Mathf.Max(0, movement + movementBuff);
	}
	
	public		void 	RefreshAttackRange()
	{
		if(myAttackRange) myAttackRange.radius = attackRange + attackRangeBuff;
	}
	
	public		void 	RefreshViewAndChaseRange()
	{
		if(myViewRange) myViewRange.radius = viewRange;
	}
	
	public		void 	SetCooldown(int indexSkill, float coollingTime)
	{
		cooldownSkills[indexSkill] = coollingTime;
		// The cooldown starts full; FixedUpdate counts it down and redraws the bar.
		cooldownToCast[indexSkill] = coollingTime;
		if(cooldownBar[indexSkill]) cooldownBar[indexSkill].Value = 1;
	}
	
	[HideInInspector]
	public	bool	demonRain;

	private List<SkinAttributes>		skinsList;
	
	private	void	Awake()
	{
		myTransform = transform;
		blueLayer = LayerMask.NameToLayer("BlueSide");
		redLayer = LayerMask.NameToLayer("RedSide");
		blueStructureLayer = LayerMask.NameToLayer("BlueStructures");
		redStructureLayer = LayerMask.NameToLayer("RedStructures");
		mortoLayer = LayerMask.NameToLayer("Dead");
		listBuffAttributes = new List<BuffAttributes>();
		tmpListBuffAttributes = new List<BuffAttributes>();
		listHealthOverTime = new List<EffectHealthOverTime>();
		tmpListHealthOverTime = new List<EffectHealthOverTime>();
		aiStats = FindObjectOfType<AIStats>();
		steeringAgent = GetComponent<SteeringAgentComponent>();
		// Inactive children are included, so every skin can be picked by index in SetSkin.
		skinsList = new List<SkinAttributes>(GetComponentsInChildren<SkinAttributes>(true));
		// The AttackRange and ViewRange children are optional; the range refresh methods skip a
		// missing collider.
		Transform range = myTransform.Find("AttackRange");
		if(range) myAttackRange = range.GetComponent<SphereCollider>();
		range = myTransform.Find("ViewRange");
		if(range) myViewRange = range.GetComponent<SphereCollider>();
		// Needs skinsList from the line above. It must also run before RefreshDamage, which writes
		// the FSM damage variable resolved here.
		StartCharacterModel();
		// Heroes take their base stats from heroStats; other types keep the values set in the
		// inspector.
		if(characterType == CharacterType.Hero) LoadHeroStats();
		SetLayers(myStringLayer);
		if(isPlayer) ChangeUI();
		StartHP();
		RefreshDamage();
		RefreshMovement();
		RefreshAttackRange();
		RefreshViewAndChaseRange();
	}
	
	public		void 	SetLayers(string sLayer)
	{
		myStringLayer = sLayer;
		myLayer = LayerMask.NameToLayer(sLayer);
		gameObject.layer = myLayer;
	}
	
	public		void 	SetOpponentFeedback(Transform opponent)
	{
		if(!isPlayer || !ancora1) return;
		// Only one target marker is shown at a time; the previous one returns under ancora1 first.
		DisableOpponentFeedback();
		if(!enemyFeedback){
			enemyFeedback = ancora1.Find("EnemyFeedback");
			sourceFeedback = ancora1.Find("SourceFeedback");
			towerFeedback = ancora1.Find("TowerFeedback");
		}
		CharacterType type = opponent.GetComponent<AttributesController>().characterType;
		// Towers and sources get their own markers; every other type shares enemyFeedback.
		feedbackTransform = type == CharacterType.Tower ? towerFeedback : type == CharacterType.Source ? sourceFeedback : enemyFeedback;
		// Parenting the marker to the opponent makes it follow that opponent, and the zero local
		// position centres it.
		feedbackTransform.parent = opponent;
		feedbackTransform.localPosition = Vector3.zero;
		feedbackTransform.gameObject.SetActive(true);
		targetOpponent = opponent.gameObject;
	}
	
	public		void 	DisableOpponentFeedback()
	{
		targetOpponent = null;
		if(!feedbackTransform) return;
		feedbackTransform.gameObject.SetActive(false);
		feedbackTransform.parent = ancora1;
	}

	private float movementTotal;
	private float movementCap;

	public void IncreaseSkillLevel(int index)
	{
		// Spending a point only flags the skill in resetSkill; with no points left the call does
		// nothing.
		if(skillPoints <= 0) return;
		skillPoints--;
		resetSkill[index] = true;
		RefreshLevelLabel();
	}
	
	void CheckNearDeath()
	{
		GameObject feedback = GameObject.Find("FeedbackNearDeath");
		if(!feedback) return;
		// The near-death overlay shows below a quarter of the buffed maximum, using integer
		// division. With a maximum of 200, 49 shows it and 50 does not.
		foreach(Renderer r in feedback.GetComponentsInChildren<Renderer>())
			r.enabled = hpCurrent > 0 && hpCurrent < (hpMax + hpMaxBuff) / 4;
	}
	
	#region Attacks
	
	
	public bool isRanged;
	
	public GameObject[]	MeleeAttackEffects;
	
	bool	hasShot;
	
	public void Attack(int idxSound, bool obsoleteRanged)
	{
		if(cannotAttack || !target) return;
		(idxSound == 0 ? attackSound1 : attackSound2).Play();
		if(isRanged){
			RangedAttack();
			return;
		}
		AttributesController opponent = target.GetComponent<AttributesController>();
		// Melee damage is immediate and records the attacker for the kill reward. Ranged damage is
		// dealt later by Ammunition.HitEvent.
		opponent.myLastOpponent = gameObject;
		opponent.SetCurrentHealth(-((int)damage + damageBuff), false);
	}
	
	public void RangedAttack()
	{
		Ammunition ammunition = lstAmmunition[shootIndex];
		// Shots are used round-robin: with totalAmmunition 3 the indices run 0, 1, 2, 0.
		// totalAmmunition must be at least 1 and no more than the list's length. A shot still in
		// flight is restarted from PivotTop at the new target.
		shootIndex = (shootIndex + 1) % totalAmmunition;
		target.GetComponent<AttributesController>().myLastOpponent = gameObject;
		ammunition.transform.position = PivotTop.position;
		ammunition.target = target.transform;
		ammunition.gameObject.SetActive(true);
		ammunition.activated = true;
		hasShot = true;
	}
	
	int minimapFeedbackTimes;
	int minimapFeedbackRepeated;
	
	#endregion
	
	void CheckDeathMessages()
	{
	}
	
	void MinimapAttackedFeedback()
	{
		foreach(Renderer r in GetComponentsInChildren<Renderer>()){
			// Only renderers on the Minimap layer flash.
			if(r.gameObject.layer != LayerMask.NameToLayer("Minimap")) continue;
			// The first minimap material seen is remembered as the one to restore.
			if(!minimapOriginalMaterial) minimapOriginalMaterial = r.material;
			r.material = minimapFeedbackTimes % 2 == 0 ? minimapAlertMaterial : minimapOriginalMaterial;
		}
		// Six calls half a second apart alternate the alert and original materials, ending on the
		// original. The counter then resets so that a new alert can start.
		if(++minimapFeedbackTimes < 6) Invoke("MinimapAttackedFeedback", 0.5f);
		else minimapFeedbackTimes = 0;
	}
	
	void CheckDamagedMessages()
	{
		if(characterType != CharacterType.Tower && characterType != CharacterType.Source) return;
		// Only towers and sources alert. A new flash starts only if none is running and the last
		// one began at least the interval ago.
		if(lastTowerSourceAttackedTime > 0 && Time.time - lastTowerSourceAttackedTime < feedbackTowerSourceAttackedInterval) return;
		lastTowerSourceAttackedTime = Time.time;
		if(minimapFeedbackTimes == 0) MinimapAttackedFeedback();
	}
	
	void CheckLevelUpMessages()
	{
	}
	
	void DeathFX()
	{
		if(fxDeath) Instantiate(fxDeath, myTransform.position, myTransform.rotation);
	}

#region Buffs
	
	//we use this class as a model
	public class BuffAttributes 
	{
		public int ID;
		public GameObject buffer;
		public AttributesController.EffectManagement buffManagement;
        public AttributesController.BuffType buffType;
		public bool isStackable;
		public float buffValue;
		public float buffDuration;
		public float buffDurationTimer;
		/// <summary>
		/// The buff's effect is buffValue times this counter, so each application adds one more
		/// buffValue, up to applicationTimes.
		/// </summary>
		public int applicationTimes;
		public int applicationTimesCounter;
		public float applicationInterval;
		public float applicationIntervalTimer; 
		/// <summary>
		/// Set when an aura's source reports that the holder left its range; the buff then expires
		/// on the next tick.
		/// </summary>
		public bool outrangedAura;
		public bool expired;
	}
	/// <summary>
	/// Values 0 to 6 index the seven-slot totals array in RefreshBuffValues; None's slot is summed
	/// but never read.
	/// </summary>
	public enum BuffType
	{
		None,
		HealthBuff,
		ArmorBuff,
		DamageBuff,
		MovementBuff,
		AbilityRegenerationBuff,
        AttackRangeBuff
	}
	/// <summary>
	/// For buffs, Aura ends when the holder leaves range and Duration after buffDuration seconds.
	/// Permanent ends only through RemoveBuff or death.
	/// </summary>
	public enum EffectManagement
	{
		Aura,
		Duration,
		Permanent
	}
	
	//All buffs on a character are stored in this list
	public 	List<BuffAttributes> 	listBuffAttributes;
	

	public void LoadHeroStats()
	{
		// Only base values and growth rates are copied; level and current health are left to the
		// caller.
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

	private void OnSteeringRequestSucceeded ()
	{
	}

	private void OnPathRequestSucceeded ()
	{
		// Movement changes reach the steering agent only on the next successful path request.
		steeringAgent.m_speed = movementTotal;
	}

	//there will be a buff list temp to add buff, so buff list won't be ever passed while being iterated
	private 	List<BuffAttributes> 	tmpListBuffAttributes;
	
	private		bool					refreshBuffs;
	private		bool					refreshBuffList;
	
	public void	SetCurrentXP(float bonusXP)
	{
		xpCurrent += bonusXP;
		// Surplus xp carries over, and each level multiplies the next threshold by
		// xpPowerPerLevel. With 100 needed and a factor of 1.5, gaining 260 gives two levels, 10
		// xp left over and 225 needed next.
		while(xpCurrent >= xpNextLevel){
			xpCurrent -= xpNextLevel;
			xpNextLevel *= xpPowerPerLevel;
			IncreaseLevel();
		}
		RefreshXPLabel();
	}

	public void ReturnToAltar(bool showMessage)
	{
	}

	private void MoveFarAway()
	{
		// Parks the minion out of sight and marks it ready to be spawned again.
		myTransform.position = new Vector3(0, -1000, 0);
		SetReadyToSpawn();
	}
	
	private void SetSkin()
	{
		// skinIndex must lie within the skins found in Awake.
		foreach(Renderer r in heroRenderer) r.material = skinsList[skinIndex].skinMaterial;
	}
	
	public void	SetBuff(int ID, GameObject buffer, BuffType buffType, float buffValue, EffectManagement buffManagement, float buffDuration, int applicationTimes, float applicationInterval, bool applyBeforeFirstInterval, bool isStackable)
	{
		// A non-stackable buff with a live copy of the same ID only refreshes that copy's duration
		// and aura state; the copy's value and application count stay. Only the live list is
		// searched, not the pending one.
		foreach(BuffAttributes old in listBuffAttributes)
			if(!isStackable && old.ID == ID && !old.expired){
				old.buffDurationTimer = 0;
				old.outrangedAura = false;
				return;
			}
		BuffAttributes buff = new BuffAttributes();
		buff.ID = ID;
		buff.buffer = buffer;
		buff.buffType = buffType;
		buff.buffValue = buffValue;
		buff.buffManagement = buffManagement;
		buff.buffDuration = buffDuration;
		buff.applicationTimes = applicationTimes;
		buff.applicationInterval = applicationInterval;
		// applyBeforeFirstInterval primes the timer, so the first application lands on the next
		// tick rather than after a full interval.
		buff.applicationIntervalTimer = applyBeforeFirstInterval ? applicationInterval : 0;
		buff.isStackable = isStackable;
		// New buffs wait in the pending list until the next BuffBehaviour merges them.
		tmpListBuffAttributes.Add(buff);
		refreshBuffList = true;
	}
	
	public void OutOfEffectRange(int ID)
	{
		// Only Aura entries are flagged, and they expire on the next tick.
		foreach(BuffAttributes buff in listBuffAttributes)
			if(buff.ID == ID && buff.buffManagement == EffectManagement.Aura) buff.outrangedAura = true;
		foreach(EffectHealthOverTime effect in listHealthOverTime)
			if(effect.ID == ID && effect.effectManagement == EffectManagement.Aura) effect.outrangedAura = true;
	}
	
	void BuffBehaviour()
	{
		// Pending buffs are merged and expired ones dropped before the loop, because the list
		// cannot change during the foreach.
		if(refreshBuffList) RefreshBuffList();
		foreach(BuffAttributes buff in listBuffAttributes){
			// Each buff ticks its interval until it reaches applicationTimes, and every
			// application forces the totals to be recomputed.
			if(buff.applicationTimesCounter < buff.applicationTimes){
				buff.applicationIntervalTimer += Time.deltaTime;
				if(buff.applicationIntervalTimer >= buff.applicationInterval){
					buff.applicationIntervalTimer = 0;
					buff.applicationTimesCounter++;
					refreshBuffs = true;
				}
			}
			// SetBuff resets this timer, so a refreshed buff's duration counts from the refresh.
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
	
	void RefreshBuffList()
	{
		listBuffAttributes.AddRange(tmpListBuffAttributes);
		tmpListBuffAttributes.Clear();
		listBuffAttributes.RemoveAll(buff => buff.expired);
		refreshBuffList = false;
	}
	
	private	void RefreshBuffValues()
	{
		refreshBuffs = false;
		// Totals are rebuilt from scratch each time. A damage buff of 4 applied 3 times plus one
		// of 2 applied once gives damageBuff 14; the integer buffs truncate their sums.
		float[] total = new float[7];
		foreach(BuffAttributes buff in listBuffAttributes)
			if(!buff.expired) total[(int)buff.buffType] += buff.buffValue * buff.applicationTimesCounter;
		hpMaxBuff = (int)total[(int)BuffType.HealthBuff];
		armorBuff = (int)total[(int)BuffType.ArmorBuff];
		damageBuff = (int)total[(int)BuffType.DamageBuff];
		movementBuff = total[(int)BuffType.MovementBuff];
		abilityRegenerationBuff = total[(int)BuffType.AbilityRegenerationBuff];
		attackRangeBuff = total[(int)BuffType.AttackRangeBuff];
		// Pushes the new totals into the health cap, FSM damage, speed and attack range.
		RefreshHpMax();
		RefreshDamage();
		RefreshMovement();
		RefreshAttackRange();
	}
	
	public void RemoveBuff(int ID)
	{
		foreach(BuffAttributes buff in listBuffAttributes)
			if(buff.ID == ID) buff.expired = true;
		refreshBuffList = true;
		refreshBuffs = true;
	}
	
	//heal over time
	
	public class EffectHealthOverTime
	{
		public int ID;
		public GameObject caster;
		public bool isStackable;
		public float effectValue;
		public float effectIncrease;
		public EffectManagement effectManagement;
		public float effectDuration;
		public float effectDurationTimer;
		public int applicationTimes;
		public int applicationTimesCounter;
		public float applicationInterval;
		public float applicationIntervalTimer;
		public bool ignoreArmor;
		public bool ignoreInvincibility;
		public bool outrangedAura;
		public bool expired;
	}
	
	private	List<EffectHealthOverTime>		listHealthOverTime;
	
	private		List<EffectHealthOverTime>	tmpListHealthOverTime;

	private		bool						refreshHealthOverTimeList;
	
	public void RemoveHOT(int ID)
	{
		RemoveHealthOverTime(ID);
	}

	//set an effect where the damage/healing is partially repeated
	public void SetHealthOverTime(int ID, GameObject caster, AttributesController.EffectManagement effectManagement, float effectValue, float effectIncrease, int applicationTimes, float applicationInterval, float effectDuration, bool ignoreArmor, bool ignoreInvincibility, bool applyBeforeFirstInterval, bool isStackable)
	{
		// A non-stackable effect with a live copy of the same ID restarts that copy's duration and
		// application count. The copy keeps its current value, which effectIncrease may already
		// have grown.
		foreach(EffectHealthOverTime old in listHealthOverTime)
			if(!isStackable && old.ID == ID && !old.expired){
				old.effectDurationTimer = 0;
				old.applicationTimesCounter = 0;
				old.outrangedAura = false;
				return;
			}
		EffectHealthOverTime effect = new EffectHealthOverTime();
		effect.ID = ID;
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
	
	void HealthOverTimeBehaviour()
	{
		if(refreshHealthOverTimeList) RefreshHealthOverTimeList();
		foreach(EffectHealthOverTime effect in listHealthOverTime){
			// Expired entries stay in the list until the next refresh, so they must be skipped
			// here.
			if(effect.expired) continue;
			effect.applicationIntervalTimer += Time.deltaTime;
			effect.effectDurationTimer += Time.deltaTime;
			if(effect.applicationIntervalTimer >= effect.applicationInterval){
				effect.applicationIntervalTimer = 0;
				effect.applicationTimesCounter++;
				// Crediting the caster means that a kill by this effect pays the caster.
				if(effect.caster) myLastOpponent = effect.caster;
				// Positive values heal and negative ones damage, under the usual armor and
				// invincibility rules, each of which the effect can override. A lethal tick only
				// flags every effect expired, so this loop carries on safely and skips them.
				SetCurrentHealth((int)effect.effectValue, effect.ignoreArmor, effect.ignoreInvincibility);
				// Each tick's value grows by effectIncrease: -10 with an increase of -5 deals -10,
				// -15, -20.
				effect.effectValue += effect.effectIncrease;
			}
			// A Duration effect ticks until its time runs out, whatever applicationTimes says.
			// Aura and Permanent effects stop after applicationTimes ticks when that is positive
			// and otherwise run until removed. An Aura also ends when the holder is out of range.
			if((effect.effectManagement == EffectManagement.Duration && effect.effectDurationTimer >= effect.effectDuration)
				|| (effect.effectManagement != EffectManagement.Duration && effect.applicationTimes > 0 && effect.applicationTimesCounter >= effect.applicationTimes)
				|| (effect.effectManagement == EffectManagement.Aura && effect.outrangedAura)){
				effect.expired = true;
				refreshHealthOverTimeList = true;
			}
		}
	}
	
	private		void	RefreshHealthOverTimeList()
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

#endregion
}
