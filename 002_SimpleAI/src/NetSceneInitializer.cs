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
	
	private float messageAlpha = 0;
	private bool hideMessage = false;
	
	private Analytics analytics;
	
	private NetAIStats aiStats;	
	
	void Awake(){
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
	}
	
	public void InitializeScene()
	{
	}

	void Update () {
	}
	
	public void OnTimeOver()
	{
	}
	
	public void OnSurvive()
	{

	}

    public void OnDestroyNexus(int layer){
    }

    void PopulateObjectives()
    {
    }

	void SetGoldBonus()
	{
	}
	
	void SetSecundaryObjectivesBonus()
    {
    }
	
	public void OnMatchOver()
	{
	}
	
	public void OnMatchOver(bool Victorious)
	{
	}

    private void UpdateScene()
    {
    }

	public void StartXPOrbPerSecond()
	{
	}
	
	public void CleanScene()
	{

	}
	
	public void QuitMatch()
    {
    }
	
	void OnDestroy() {
    }
	
	public void ShowMessage(string Message)
    {
		// Uses white as the default colour so callers with plain text need not pick one.
		ShowMessage(Message, Color.white);	
	}
	
	public void ShowMessage(string Message, Color MessageColor)
    {
    }
	
	public void HideMessage(){
	}
	
	public void HideMessage(bool HideImmediatly){
	}
	
    public void SetNexus(NetNexus nexus, int layer)
    {
    }
}
