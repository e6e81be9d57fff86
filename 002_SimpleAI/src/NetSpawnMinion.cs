using UnityEngine;

public class NetSpawnMinion : uLink.MonoBehaviour
{
    const string LANE_A = "Lanes/LaneA";
    const string LANE_B = "Lanes/LaneB";
    const string SPAWN_POINTS_LANE_BLUE_A = "SpawnPoints/LaneBlueA";
    const string SPAWN_POINTS_LANE_BLUE_B = "SpawnPoints/LaneBlueB";
    const string SPAWN_POINTS_LANE_RED_A = "SpawnPoints/LaneRedA";
    const string SPAWN_POINTS_LANE_RED_B = "SpawnPoints/LaneRedB";
    const string TAG_MINION = "Minion";



    public Transform[] laneA_Red;
    public Transform[] laneA_Blue;
    public Transform[] laneB_Red;
    public Transform[] laneB_Blue;

    GameObject laneA, laneB;

    int totalRedReady;
    int totalBlueReady;
    public NetAttributesController[] totalMinions;
    int cont;

    public bool canSpawn;
    public bool canTimerSpawn;
    public float timerToSpawn;

    public int contMinions;

    public int redMinionsReady;
    public int blueMinionsReady;


    PlayMakerFSM fsm;

    bool doTriggerStay;
    public int maxMinions;

    int redSideLayer;
    int blueSideLayer;
    int totalSpawns;
    private bool enableRespawn = true;



    public GameObject blueMinionCreator;
    public GameObject redMinionCreator;

    public GameObject blueMinionProxy;
    public GameObject redMinionProxy;

 



    /// <summary>
    /// Delay in seconds, for example 4, before the first minions are created.
    /// </summary>
    public int secondsBeforeInitialMinionInstantiate = 4;

    /// <summary>
    /// Positive infinity means no spawn time is set yet, so a time check against it cannot pass
    /// early.
    /// </summary>
    private double uinitialMinionSpawnTime = double.PositiveInfinity; 
    private bool initialInstantiationsDone = false;
	
	private bool isStarted;
	
	void Awake(){
	}
	
	void SpawnMP(GameObject minionMP, Vector3 pos, LayerMask side, int lane)
    {
    }
	
	void CreateMinionsMP()
	{
	
	}

    void DelaySpawn()
    {
    }

    void PopulaTotalMinions()
    {
    }

    public void Spawn(NetAttributesController minion, bool blueSide, int lane, int totalReady)
    {
    }

    public void PopulaSpawnPoints()
    {
    }

    void TimerToSpawn()
    {
    }

    public void OnStartMatch()
    {
    }
  
    void Update()
    {
    }

    void Start()
    {
    }

    public void EnableSpawn(bool bEnable)
    {
    }
}
