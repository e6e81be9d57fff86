/*
 * Ends a networked match and hands out the local player's reward. InitializeScene finds the
 * scene's NetAIStats and Analytics and wakes every tower and sensor. Update watches both nexus
 * objects, because it reads both references, which must be assigned in the inspector or through
 * SetNexus before the first frame. When a nexus dies, or time or survival ends the match, a client
 * computes its gold from the objectives and shows a fading Victory or Defeat label on the HUD
 * camera. Every path then stops minion respawns and cancels the routines invoked on NetAIStats.
 * The static instance is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

public class NetSceneInitializer : MonoBehaviour 
{
	public static NetSceneInitializer instance;
	private bool bInstance;
	
	int					KillingSpree;
	int					deadRedMinions;
	int					deadTowers;
	
	
	bool dominance;
    bool specificHero;
    bool intactNexus;
    bool intactTower;
	bool intactAllTowers;
	   
	public float 	   	cash;
	public int			TotalMinionsPerTeam = 5;
	
	public GameObject hudCamera;
	int blueLane;
	int redLane;
	int firstRedLane;
	GameObject minionRed;
	GameObject minionBlue;
	
	public Texture2D[] xMap;

	GameObject CameraBuffer;
	int blueSideLayer;

	public bool matchOver;
	
	string[] heroNames;
	string[] bossNames;

	public float totalHeroesLevel;
	
	/// <summary>
	/// Alpha of the HUD message. While hideMessage is set, Update lowers it by one per second, so a
	/// message at full alpha fades out in one second.
	/// </summary>
	private float messageAlpha = 0;
	private bool hideMessage = false;
	
	private Analytics analytics;
	
	private NetAIStats aiStats;	
	
	void Awake(){
		instance = this;
		bInstance = true;
	}
	
	public bool isClient;

	public NetNexus blueNexus;
	public NetNexus redNexus;

	string[] tmpEnemyTeam;
	int tmpEnemyTeamIndex;
	int random;
	bool enemyInvalid;
	float lastTimeSaved;
	
	void Start () 
	{
		InitializeScene();
	}
	
	public void InitializeScene()
	{
		aiStats = FindObjectOfType<NetAIStats>();
		analytics = FindObjectOfType<Analytics>();
		blueSideLayer = LayerMask.NameToLayer("BlueSide");
		isClient = uLink.Network.isClient;
		matchOver = false;
		foreach(NetTowerBehaviour tower in FindObjectsOfType<NetTowerBehaviour>()) tower.AwakeCharacter();
		foreach(AISensor sensor in FindObjectsOfType<AISensor>()) sensor.AwakeCharacter();
	}

	void Update () {
		if(hideMessage){
			// The fade runs even after the match is over, because it comes before the matchOver
			// check.
			messageAlpha = Mathf.Max(0, messageAlpha - Time.deltaTime);
			GUIText label = hudCamera.GetComponentInChildren<GUIText>();
			Color color = label.material.color;
			label.material.color = new Color(color.r, color.g, color.b, messageAlpha);
		}
		if(matchOver) return;
		// The blue nexus is tested first, so if both die in the same frame, only the blue one is
		// destroyed here.
		NetNexus destroyed = blueNexus.GetComponent<NetAttributesController>().isDead ? blueNexus : redNexus.GetComponent<NetAttributesController>().isDead ? redNexus : null;
		if(!destroyed) return;
		// matchOver is raised before DestroyNexus, so later frames return early and never destroy
		// it a second time.
		matchOver = true;
		destroyed.DestroyNexus();
	}
	
	public void OnTimeOver()
	{
		// A client whose time runs out counts it as a defeat. The server takes the overload
		// without a result, which only stops spawning and timed routines.
		if(isClient) OnMatchOver(false);
		else OnMatchOver();
	}
	
	public void OnSurvive()
	{
		// Surviving counts as a victory on a client. The server again only stops spawning.
		if(isClient) OnMatchOver(true);
		else OnMatchOver();
	}

    public void OnDestroyNexus(int layer){
        matchOver = true;
        // The client wins when the destroyed nexus is not on its own side's structure layer. For
        // example, a hero on BlueSide owns BlueStructures, so a nexus destroyed on RedStructures
        // gives a victory.
        if(isClient) OnMatchOver(layer != LayerMask.NameToLayer(LocalHero().myLayer == blueSideLayer ? "BlueStructures" : "RedStructures"));
        else OnMatchOver();
    }

    /// <summary>
    /// Returns the first unit flagged isPlayer, or null when there is none. PopulateObjectives,
    /// SetGoldBonus and OnDestroyNexus on a client expect such a unit to exist.
    /// </summary>
    NetAttributesController LocalHero()
    {
        foreach(NetAttributesController hero in FindObjectsOfType<NetAttributesController>())
            if(hero.isPlayer) return hero;
        return null;
    }

    void PopulateObjectives()
    {
        // Objectives are judged from the local hero's side. They count the dead enemy towers and
        // whether all of them fell, check whether the own nexus is at full health including its
        // buff, and check whether all or any own towers still stand. With no enemy towers, 0
        // equals 0, so dominance is true.
        bool blue = LocalHero().myLayer == blueSideLayer;
        NetAttributesController nexus = blue ? aiStats.blueNexus : aiStats.redNexus;
        deadTowers = (blue ? aiStats.redTowers : aiStats.blueTowers).FindAll(tower => tower.isDead).Count;
        dominance = deadTowers == (blue ? aiStats.redTowers : aiStats.blueTowers).Count;
        intactNexus = nexus.hpCurrent == nexus.hpMax + nexus.hpMaxBuff;
        intactAllTowers = (blue ? aiStats.blueTowers : aiStats.redTowers).TrueForAll(tower => !tower.isDead);
        intactTower = (blue ? aiStats.blueTowers : aiStats.redTowers).Exists(tower => !tower.isDead);
    }

	void SetGoldBonus()
	{
		// The reward starts from the hero's current gold and overwrites any earlier cash value.
		// SetSecundaryObjectivesBonus must therefore run after this call, or its bonus is lost.
		cash = LocalHero().gold;
	}
	
	void SetSecundaryObjectivesBonus()
    {
        if(dominance) cash += aiStats.goldDominance;
        if(intactNexus) cash += aiStats.goldInvincibility;
    }
	
	public void OnMatchOver()
	{
		matchOver = true;
		UpdateScene();
	}
	
	public void OnMatchOver(bool Victorious)
	{
		matchOver = true;
		PopulateObjectives();
		SetGoldBonus();
		SetSecundaryObjectivesBonus();
		// cash is truncated when it is added to the stored gold, so 120.7 adds 120.
		ItemInformation.gold += (int)cash;
		ShowMessage(Victorious ? "Victory" : "Defeat", Victorious ? Color.green : Color.red);
		UpdateScene();
	}

    private void UpdateScene()
    {
        // Expects exactly one NetSpawnMinion in the scene. Disabling its respawn and cancelling
        // every Invoke on NetAIStats freezes the match's timed activity.
        FindObjectOfType<NetSpawnMinion>().EnableSpawn(false);
        aiStats.CancelInvoke();
    }

	public void StartXPOrbPerSecond()
	{
		aiStats.StartXpOrbOvertime();
	}
	
	public void CleanScene()
	{
		// Only units tagged Minion or Hero are destroyed; towers and nexus objects stay. timeScale
		// is set back to 1 so that time runs again if it had been stopped.
		foreach(NetAttributesController unit in FindObjectsOfType<NetAttributesController>())
			if(unit.tag == "Minion" || unit.tag == "Hero") Destroy(unit.gameObject);
		Time.timeScale = 1;
	}
	
	public void QuitMatch()
    {
        CleanScene();
        LoadingManager.instance.SetLoadingLevel(LoadingManager.MAIN_MENU);
    }
	
	void OnDestroy() {
        if(bInstance) instance = null;
    }
	
	public void ShowMessage(string Message)
    {
		ShowMessage(Message, Color.white);	
	}
	
	public void ShowMessage(string Message, Color MessageColor)
    {
        GUIText label = hudCamera.GetComponentInChildren<GUIText>();
        label.text = Message;
        label.material.color = MessageColor;
        // A new message shows at full alpha and stops any fade in progress. A later HideMessage
        // starts the fade again.
        messageAlpha = 1;
        hideMessage = false;
    }
	
	public void HideMessage(){
		HideMessage(false);
	}
	
	public void HideMessage(bool HideImmediatly){
		hideMessage = true;
		// Hiding at once only zeroes the alpha. Because hideMessage is now set, the label's colour
		// picks up the zero on the next Update.
		if(HideImmediatly) messageAlpha = 0;
	}
	
    public void SetNexus(NetNexus nexus, int layer)
    {
        // Any layer other than BlueStructures is taken as the red side.
        if(layer == LayerMask.NameToLayer("BlueStructures")) blueNexus = nexus;
        else redNexus = nexus;
    }
}
