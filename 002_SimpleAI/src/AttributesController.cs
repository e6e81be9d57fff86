using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

/// <summary>
/// Per-character stats, buffs, health-over-time effects, levels, cooldowns and UI for heroes,
/// minions, towers and sources.
/// </summary>
public class AttributesController : MonoBehaviour 
{
	const string TAG_MINION	= "Minion";
	const string TAG_HERO	= "Hero";

	/// <summary>
	/// Serialized as ints, so members keep their order: Hero 0, Minion 1, Tower 2, Source 3.
	/// </summary>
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

	/// <summary>
	/// Most stats come in three parts: a base value, a per-level increase and a buff.
	/// </summary>
	public	int 	hpMax;
	public  int		hpMaxIncreasePerLevel;
	public  int 	hpMaxBuff;
	public  int		hpCurrent;
	
	public float	damage;
	public float	damageIncreasePerLevel;
	/// <summary>
	/// An int next to the float damage. A float buff cast into it loses its fraction, so 2.9
	/// becomes 2.
	/// </summary>
	public  int		damageBuff;

	public	float 	armor;
	public  float	armorIncreasePerLevel;
	/// <summary>
	/// An int like damageBuff, while armor and movementBuff are floats.
	/// </summary>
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
	
	
	/// <summary>
	/// cooldownSkills, cooldownToCast and cooldownBar are separate arrays indexed by skill; each
	/// one must be long enough for every index passed to SetCooldown.
	/// </summary>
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
	
	/// <summary>
	/// Layer as an index and as a name; both must name the same layer.
	/// </summary>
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
	
	/// <summary>
	/// PlayMaker int variable, shared with the FSM that holds it.
	/// </summary>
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
	
	/// <summary>
	/// HideInInspector only hides the field. Unity still serializes it, so a value saved in a scene
	/// or prefab stays in force unseen.
	/// </summary>
	[HideInInspector]
	public	List<Renderer>	heroRenderer;
	
	public	void ActiveHeroRenderer(bool active)
	{
	}
	
	
	/// <summary>
	/// myLastOpponent is public and serialized; targetOpponent is private.
	/// </summary>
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
	}
	
	void RefreshLevelLabel()
	{
	}
	
	public void RefreshXPLabel()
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

	public void IncreaseStats()
	{
	}
	
	public void DebuffAll()
	{
	}

	public void IncreaseAttributes()
	{
	}
	
	public void AwakeCharacter ()
	{
	}
	
	private float		feedbackTowerSourceAttackedInterval;
	private float		lastTowerSourceAttackedTime;
	
	/// <summary>
	/// Hidden but still serialized, like heroRenderer.
	/// </summary>
	[HideInInspector]
	public Renderer		shadow;

	public void	RefreshBuffs()
	{
	}

	public void	ChangeUI()
	{
	}

	/// <summary>
	/// Runs on the physics timestep, not once per rendered frame.
	/// </summary>
	void FixedUpdate()
	{
	}

	/// <summary>
	/// Two-argument form; the three-argument overload also takes ignoreInvincibility.
	/// </summary>
	public void SetCurrentHealth(int hpValue, bool ignoreArmor)
	{
	}

	public void SetCurrentHealth(int hpValue, bool ignoreArmor, bool ignoreInvincibility)
	{
	}

	public void StartLane(GameObject lane)
	{
	}
	
	void StartCharacterModel()
	{
	}
	void SetCharacterModelPlayMaker()
	{
	}

	void StartHP()
	{
	}

	public bool[]	resetSkill;
	
	public int skinIndex;
	
	void RespawnHero()
	{
	}
	
	public		void 	RefreshHpMax()
	{
	}
	
	public		void 	RefreshDamage()
	{
	}
	
	public		void 	RefreshMovement()
	{
	}
	
	public		void 	RefreshAttackRange()
	{
	}
	
	public		void 	RefreshViewAndChaseRange()
	{
	}
	
	/// <summary>
	/// indexSkill must be a valid index into cooldownSkills and the matching arrays.
	/// </summary>
	public		void 	SetCooldown(int indexSkill, float coollingTime)
	{
	}
	
	/// <summary>
	/// Hidden but still serialized; a saved true survives unseen in the Inspector.
	/// </summary>
	[HideInInspector]
	public	bool	demonRain;

	private List<SkinAttributes>		skinsList;
	
	/// <summary>
	/// Private, but Unity still calls Awake by name.
	/// </summary>
	private	void	Awake()
	{
	}
	
	public		void 	SetLayers(string sLayer)
	{
	}
	
	public		void 	SetOpponentFeedback(Transform opponent)
	{
	}
	
	public		void 	DisableOpponentFeedback()
	{
	}

	/// <summary>
	/// movementTotal and movementCap are kept apart from movement and movementBuff.
	/// </summary>
	private float movementTotal;
	private float movementCap;

	public void IncreaseSkillLevel(int index)
	{
	}
	
	void CheckNearDeath()
	{
	}
	
	#region Attacks
	
	
	public bool isRanged;
	
	public GameObject[]	MeleeAttackEffects;
	
	bool	hasShot;
	
	/// <summary>
	/// idxSound chooses the sound; the parameter names are used as they stand.
	/// </summary>
	public void Attack(int idxSound, bool obsoleteRanged)
	{
	}
	
	public void RangedAttack()
	{
	}
	
	int minimapFeedbackTimes;
	int minimapFeedbackRepeated;
	
	#endregion
	
	void CheckDeathMessages()
	{
	}
	
	void MinimapAttackedFeedback()
	{
	}
	
	void CheckDamagedMessages()
	{
	}
	
	void CheckLevelUpMessages()
	{
	}
	
	void DeathFX()
	{
	}

#region Buffs
	
	//we use this class as a model
	public class BuffAttributes 
	{
		/// <summary>
		/// BuffAttributes is a class, so an element read from the buff lists is the stored buff
		/// itself. Changing its fields changes the live buff.
		/// </summary>
		public int ID;
		public GameObject buffer;
		/// <summary>
		/// Aura, Duration or Permanent decides which of the timers and counters below apply.
		/// </summary>
		public AttributesController.EffectManagement buffManagement;
        public AttributesController.BuffType buffType;
		public bool isStackable;
		public float buffValue;
		public float buffDuration;
		public float buffDurationTimer;
		/// <summary>
		/// applicationTimes is the target count and applicationTimesCounter the running count.
		/// applicationInterval and its timer work the same way.
		/// </summary>
		public int applicationTimes;
		public int applicationTimesCounter;
		public float applicationInterval;
		public float applicationIntervalTimer; 
		public bool outrangedAura;
		public bool expired;
	}
	/// <summary>
	/// None is 0, so a new or unset BuffType value is None.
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
	}

	private void OnSteeringRequestSucceeded ()
	{
	}

	private void OnPathRequestSucceeded ()
	{
	}

	//there will be a buff list temp to add buff, so buff list won't be ever passed while being iterated
	private 	List<BuffAttributes> 	tmpListBuffAttributes;
	
	private		bool					refreshBuffs;
	private		bool					refreshBuffList;
	
	public void	SetCurrentXP(float bonusXP)
	{
	}

	public void ReturnToAltar(bool showMessage)
	{
	}

	private void MoveFarAway()
	{
	}
	
	private void SetSkin()
	{
	}
	
	/// <summary>
	/// ID is the key that RemoveBuff and OutOfEffectRange use. applyBeforeFirstInterval asks for an
	/// application before the first interval has passed.
	/// </summary>
	public void	SetBuff(int ID, GameObject buffer, BuffType buffType, float buffValue, EffectManagement buffManagement, float buffDuration, int applicationTimes, float applicationInterval, bool applyBeforeFirstInterval, bool isStackable)
	{
	}
	
	public void OutOfEffectRange(int ID)
	{
	}
	
	void BuffBehaviour()
	{
	}
	
	void RefreshBuffList()
	{
	}
	
	private	void RefreshBuffValues()
	{
	}
	
	public void RemoveBuff(int ID)
	{	
	}
	
	//heal over time
	
	public class EffectHealthOverTime
	{
		/// <summary>
		/// A class like BuffAttributes, so list elements are the live effects.
		/// </summary>
		public int ID;
		public GameObject caster;
		public bool isStackable;
		public float effectValue;
		/// <summary>
		/// effectIncrease is a separate field from effectValue.
		/// </summary>
		public float effectIncrease;
		public EffectManagement effectManagement;
		public float effectDuration;
		public float effectDurationTimer;
		public int applicationTimes;
		public int applicationTimesCounter;
		public float applicationInterval;
		public float applicationIntervalTimer;
		/// <summary>
		/// These two flags match the parameters of SetCurrentHealth's three-argument overload.
		/// </summary>
		public bool ignoreArmor;
		public bool ignoreInvincibility;
		public bool outrangedAura;
		public bool expired;
	}
	
	private	List<EffectHealthOverTime>		listHealthOverTime;
	
	private		List<EffectHealthOverTime>	tmpListHealthOverTime;

	/// <summary>
	/// Flags a list change, in the same pattern as refreshBuffList for buffs.
	/// </summary>
	private		bool						refreshHealthOverTimeList;
	
	public void RemoveHOT(int ID)
	{
	}

	//set an effect where the damage/healing is partially repeated
	public void SetHealthOverTime(int ID, GameObject caster, AttributesController.EffectManagement effectManagement, float effectValue, float effectIncrease, int applicationTimes, float applicationInterval, float effectDuration, bool ignoreArmor, bool ignoreInvincibility, bool applyBeforeFirstInterval, bool isStackable)
	{
	}
	
	void HealthOverTimeBehaviour()
	{
	}
	
	private		void	RefreshHealthOverTimeList()
	{
	}

	public void RemoveHealthOverTime(int ID)
	{
	}

#endregion
}
