/*
 * Turns the local player's taps and clicks into hero commands. A tap near an enemy unit or
 * structure starts a chase, a tap on walkable ground moves the hero, and two fingers zoom the
 * camera. It also shows the near-death screen and places pings. SetObject hands it the hero, and
 * StartHero then caches the hero's attributes and FSM and works out the enemy layers. Commands go
 * to the hero's PlayMaker FSM and, on a client, also to the server through the NetFSMWrapper.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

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
	
	/// <summary>
	/// Clears the static reference only if it still points here, so a newer instance is kept.
	/// </summary>
	void OnDestroy(){
		if(instance == this) instance = null;
	}

	int guiLayer;
	
	public NetAttributesController heroInfo;
	
	void Awake(){
		instance = this;
		blueSideLayer = LayerMask.NameToLayer("BlueSide");
		blueStructuresLayer = LayerMask.NameToLayer("BlueStructures");
		redSideLayer = LayerMask.NameToLayer("RedSide");
		redStructuresLayer = LayerMask.NameToLayer("RedStructures");
		obstacleLayer = LayerMask.NameToLayer("Obstaculo");
		guiLayer = LayerMask.NameToLayer("GUI");
	}
	
	void Start () {
		GameObject nearDeath = GameObject.Find("FeedbackNearDeath");
		if(nearDeath){
			feedbackNearDeathScreen = nearDeath.GetComponent<Renderer>();
			feedbackNearDeath = nearDeath.GetComponentsInChildren<Renderer>();
		}
		pingManager = (PingManager)FindObjectOfType(typeof(PingManager));
	}
	
	/// <summary>
	/// Resetting heroStarted makes the next Update rebuild the cached data for the new hero.
	/// </summary>
	public void SetObject(GameObject go, NetFSMWrapper wrapper){
		hero = go;
		myHero = go;
		Wrapper = wrapper;
		heroStarted = false;
	}
	
	public void SetProxy(NetAttributesController proxyAttributes){
		myProxies.Add(proxyAttributes);
	}
	
	/// <summary>
	/// Drops proxies whose objects were destroyed, which Unity's null check treats as false.
	/// </summary>
	void UpdateProxies(){
		myProxies.RemoveAll(proxy => !proxy);
	}
	
	public void UpdateAlliesHUD(){
	}

	void Update () {
		// Only the start of a single touch counts, or a mouse click when no finger is down.
		if(!EnableInputs || !hero || inStun) return;
		if(!heroStarted) StartHero();
		ZoomControl();
		Vector3 touch;
		if(Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
			touch = Input.GetTouch(0).position;
		else if(Input.touchCount == 0 && Input.GetMouseButtonDown(0))
			touch = Input.mousePosition;
		else
			return;
		// Taps on the GUI are the buttons'; while a skill waits for its target the tap is the skill's.
		if(cameraGUI && Physics.Raycast(cameraGUI.ScreenPointToRay(touch), 1000, 1 << guiLayer)) return;
		// In ping mode, the next world tap places the ping and leaves the mode instead of
		// commanding the hero.
		if(pingSelected){
			if(Physics.Raycast(Camera.main.ScreenPointToRay(touch), out hit, 1000, all)) ShowPing(hit.point);
			return;
		}
		// Taps are ignored while any skill is in its Anticipation state.
		if(System.Array.IndexOf(heroInfo.skillController.skillState, NetSkillController.state.Anticipation) >= 0) return;
		ray = Camera.main.ScreenPointToRay(touch);
		CheckOpponentTap();
	}

	void ShowPing(Vector3 position){
		pingManager.ShowPing(position, heroInfo.matchIndex);
		pingSelected = false;
	}

	void SelectPing(){
		pingSelected = !pingSelected;
	}
	
	/// <summary>
	/// The first frame of a two-finger touch only records the finger distance; later frames zoom by
	/// the change since the last frame. Spreading the fingers by 20 pixels with ZoomSpeed 0.1 takes
	/// 2 from currentZoom. With distances 5 to 10 and heights 1 to 10, a zoom of 7.5 puts the
	/// camera 5.5 above the hero and 7.5 behind it.
	/// </summary>
	void ZoomControl() {
		if(Input.touchCount != 2){
			bStartedZoom = false;
			return;
		}
		currentDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
		if(!bStartedZoom){
			bStartedZoom = true;
			fTouchDistance = currentDistance;
			return;
		}
		// Spreading the fingers brings the camera nearer, pinching takes it away, within the limits.
		currentZoom = Mathf.Clamp(currentZoom - (currentDistance - fTouchDistance) * ZoomSpeed, minDistance, maxDistance);
		fTouchDistance = currentDistance;
		height = Mathf.Lerp(minHeight, maxHeight, (currentZoom - minDistance) / (maxDistance - minDistance));
		Camera.main.transform.position = hero.transform.position + new Vector3(0, height, -currentZoom);
		Camera.main.transform.LookAt(hero.transform.position);
	}

	
	/// <summary>
	/// The enemy layers are the opposite side's unit and structure layers, chosen from the hero's
	/// layer at this moment.
	/// </summary>
	void StartHero(){
		heroInfo = hero.GetComponent<NetAttributesController>();
		playMakerFSM = hero.GetComponent<PlayMakerFSM>();
		bool isBlue = hero.layer == blueSideLayer;
		unitLayer = isBlue ? redSideLayer : blueSideLayer;
		structureLayer = isBlue ? redStructuresLayer : blueStructuresLayer;
		heroStarted = true;
	}
	
	void UpdateReturningToAltar(){
	}
	
	void FixedUpdate() {
		// Runs only after StartHero has cached the hero's attributes.
		if(!hero || !heroStarted) return;
		UpdateProxies();
		NearDeath();
		if(isFeedbackActive) AnimateFeedbacks();
	}
	
	/// <summary>
	/// The hero object receives UseSkill as a message, which any of its components defining that
	/// method handles.
	/// </summary>
	public void UseSkill(int IndexSkill)
	{
		hero.SendMessage(USE_SKILL, IndexSkill);
	}
	
	public void IncreaseSkillLevel(int IndexSkill)
	{
		heroInfo.skillController.LevelUpSkill(IndexSkill);
	}
	
	public void UseItem(int itemIndex)
	{
		heroInfo.skillController.UseItem(itemIndex);
	}
	
	/// <summary>
	/// Forces StartHero to run again on the next Update.
	/// </summary>
	public void startHero() {
		heroStarted = false;
	}
	
	int buttonIndex;
	
	//****** Heroes Panel
	
	bool heroesPanelShowing;
	
	void ShowHeroesPanel(){
	}
	
	//********************
	void CheckOpponentTap(){
		// A tap near an enemy unit or structure chases and attacks it; elsewhere on the ground the
		// hero moves there.
		foreach(RaycastHit opponentHit in Physics.SphereCastAll(ray, 0.5f, 1000, (1 << unitLayer) | (1 << structureLayer))){
			// The first entry of the cast results becomes the chase target. The 0.5 radius lets a
			// slightly off tap still pick the unit.
			targetOpponent = opponentHit.collider.gameObject;
			playMakerFSM.FsmVariables.GetFsmGameObject(OPPONENT).Value = targetOpponent;
			playMakerFSM.SendEvent(SET_CHASE);
			if(uLink.Network.isClient) Wrapper.SetNetOpponent(targetOpponent);
			return;
		}
		// A tap that hits neither an enemy nor the movement mask does nothing. A ground tap clears
		// any chase target before moving.
		if(!Physics.Raycast(ray, out hit, 1000, movementMask)) return;
		targetOpponent = null;
		playMakerFSM.FsmVariables.GetFsmGameObject(OPPONENT).Value = null;
		playMakerFSM.FsmVariables.GetFsmVector3(TARGET).Value = hit.point;
		playMakerFSM.SendEvent(MOVE_TO_TARGET);
		if(uLink.Network.isClient) Wrapper.SetChaseOnServer(hit.point);
	}
	
	//****************
	// Feedback
	// ********************
	
	public void NearDeath(){        
		// Below a quarter of its health the hero's screen warns; dead, the death screen shows.
		bool nearDeath = !heroInfo.isDead && heroInfo.hpCurrent < (heroInfo.hpMax + heroInfo.hpMaxBuff) / 4;
		// The death screen follows the dead flag every tick, while the near-death renderers switch
		// only when the state changes. Integer division sets the threshold: a maximum of 402 gives
		// 100, so at 99 health the warning turns on.
		if(feedbackDeath) feedbackDeath.enabled = heroInfo.isDead;
		if(nearDeath == isFeedbackActive || !feedbackNearDeathScreen) return;
		isFeedbackActive = nearDeath;
		foreach(Renderer feedback in feedbackNearDeath)
			feedback.enabled = nearDeath;
	}
    
	void AnimateFeedbacks()
    {
		// The overlay's alpha runs from 0 to 1 and back every two seconds.
		Color color = feedbackNearDeathScreen.material.color;
		color.a = Mathf.PingPong(Time.time, 1.0f);
		feedbackNearDeathScreen.material.color = color;
	}
}
