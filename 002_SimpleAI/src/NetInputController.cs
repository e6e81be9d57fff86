using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

/// <summary>
/// Handles touch and mouse input for the local player: tapping targets, using skills, zoom, pings
/// and switching heroes.
/// </summary>
public class NetInputController : uLink.MonoBehaviour {

	//FSM Variables
	const string IS_VALID = "isValid";
	const string OPPONENT = "Opponent";
	const string SET_CHASE = "SetChase";
	const string TARGET = "target";
	
	const string PLAYER_HERO = "PlayerHero";
	const string SKILL = "Skill";
	
	const string MOVE_TO_TARGET = "Move To Target";
	const string TARGET_SET = "Target Set";
	
	const string USE_SKILL = "UseSkill";
	
	const string LEVELUP_SKILL = "IncreaseSkillLevel";
	
	const int ZERO = 0;
	
	/// <summary>
	/// A single static reference, taken as the one active input controller.
	/// </summary>
	public static NetInputController instance;
	public bool EnableInputs = true;

	public LayerMask all;
	public LayerMask skillMask;
	public LayerMask movementMask;
	
	bool didTaped;
	bool didFirstTap; 
	
	//CheckForClick
	public GameObject hero;
	
	float timer = 0.0f;
	
	//FixedUpdate
	float timeToFixedUpdate;
	bool doFixedUpdate;
	PlayMakerFSM playMakerFSM;
	
	//Zoom
	public float minDistance = 5.0f;
	public float maxDistance = 10.0f;
	
	public float minHeight = 1.0f;
	public float maxHeight = 10.0f;
	
	public float currentZoom = 5.0f;
	
	
	public bool bStartedZoom;
	public float fTouchDistance = 0.0f;
	
	public bool DebugZoom = false;
	
	
	//Zoomspeed
	public float ZoomSpeed = 0.1f;
	
	//Layers
	int blueSideLayer;
	int blueStructuresLayer;
	int redSideLayer;
	int redStructuresLayer;
	int unitLayer;
	int structureLayer;

	public GameObject targetOpponent;
	
	//GUI
	public Camera cameraGUI;
	
	float currentDistance;
	float dist;
	float height;
	
	float scrollheight;
	float scrolldistance;
	float distance;
	
	GameObject nextTarget;
	GameObject myOpponent;
	RaycastHit hit;
	
	Ray ray;
	Ray rayHUD;
	
	float tmpDist;
	
	Collider[] objectsAroundMe;
	
	GameObject target;
	

	int colLayer;
	int obstacleLayer;

	UIProgressBar[] skillCooldown;
	
	
	public int curIndexHero;
	
	//reset on hero change!
	bool heroStarted;
	
	bool changingHero;
	bool selectedHero;
	float selectedHeroTimer;
	
	/// <summary>
	/// Seconds a selected hero waits before it flees.
	/// </summary>
	float selectedHeroTimeToFlee = 10.0f;
	
	int heroIndex;
	bool currentIsReturningToAltar;
	bool selectedIsReturningToAltar;
	
	int lastSelected;
	

	//Heroes Panel
	Transform heroesPanel;
	
	Renderer heroesPanelArrowUp;
	Renderer heroesPanelArrowDown;
	
	Renderer[] feedbackNearDeath;
	
	public Renderer feedbackDeath;
	
	Renderer feedbackNearDeathScreen;
	
	bool isFeedbackActive;
	
	//Setas Myhero
	public GameObject setas;
	
	
	//AudioListener
	Transform audioListener;
	
	//stun respawn
	public bool inStun;
	
	public GameObject heroCreator;
	
	public GameObject heroProxy;
	
	public GameObject myHero;
	
	public NetFSMWrapper Wrapper;
	
	bool spawnedNet;
	
	List<NetAttributesController> myAllies;
	List<NetAttributesController> myEnemies;
	/// <summary>
	/// Network proxies of other players' heroes, added through SetProxy.
	/// </summary>
	public List<NetAttributesController> myProxies = new List<NetAttributesController>();
	
	// Player Slots
	List<GameObject> allyPlayerSlots;
	
	// RespawnBlackScreens
	List<Renderer> allyRespawnBlackScreens;
	Renderer myRespawnBlackScreen;
	
	NetAIStats netAIStats;
	PingManager pingManager;
	
	bool pingSelected;
	
	GameObject temporaryHero;
	
	void OnDestroy(){
	}

	int guiLayer;
	
	public NetAttributesController heroInfo;
	
	void Awake(){
	}
	
	void Start () {
	}
	
	public void SetObject(GameObject go, NetFSMWrapper wrapper){
	}
	
	public void SetProxy(NetAttributesController proxyAttributes){
	}
	
	void UpdateProxies(){
	}
	
	public void UpdateAlliesHUD(){
	}

	void Update () {
	}

	void ShowPing(Vector3 position){
	}

	void SelectPing(){
	}
	
	void ZoomControl() {
	}

	
	void StartHero(){
	}
	
	void UpdateReturningToAltar(){
	}
	
	void FixedUpdate() {
	}
	
	public void UseSkill(int IndexSkill)
	{
	}
	
	public void IncreaseSkillLevel(int IndexSkill)
	{
	}
	
	public void UseItem(int itemIndex)
	{
	}
	
	public void startHero() {
	}
	
	int buttonIndex;
	
	//****** Heroes Panel
	
	bool heroesPanelShowing;
	
	void ShowHeroesPanel(){
	}
	
	//********************
	void CheckOpponentTap(){
	}
	
	//****************
	// Feedback
	// ********************
	
	public void NearDeath(){        
	}
    
	void AnimateFeedbacks()
    {
	}
}
