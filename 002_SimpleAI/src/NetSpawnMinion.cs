/*
 * Spawns minion waves on the server for both sides in both lanes. OnStartMatch sets a start time.
 * Update creates the first wave after secondsBeforeInitialMinionInstantiate, then raises canSpawn
 * every timerToSpawn seconds, and each raised flag spawns one more wave unless EnableSpawn(false)
 * has stopped respawns. A wave first reuses tagged minions flagged readyToSpawn and places them on
 * the lane's spawn points. It then network-instantiates new minions for the rest, up to maxMinions
 * per side per lane. New minions are added to NetAIStats' lane lists.
 */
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

 



    public int secondsBeforeInitialMinionInstantiate = 4;

    /// <summary>
    /// Infinity until OnStartMatch, so the first wave cannot start before the match does.
    /// </summary>
    private double uinitialMinionSpawnTime = double.PositiveInfinity; 
    private bool initialInstantiationsDone = false;
	
	private bool isStarted;
	
	void Awake(){
		redSideLayer = LayerMask.NameToLayer("RedSide");
		blueSideLayer = LayerMask.NameToLayer("BlueSide");
		laneA = GameObject.Find(LANE_A);
		laneB = GameObject.Find(LANE_B);
	}
	
	void SpawnMP(GameObject minionMP, Vector3 pos, LayerMask side, int lane)
    {
        // Chooses the proxy prefab by side and passes minionMP in both remaining prefab slots,
        // with the server's player as owner.
        GameObject go = uLink.Network.Instantiate(uLink.Network.player, side == blueSideLayer ? blueMinionProxy : redMinionProxy, minionMP, minionMP, pos, Quaternion.identity, 0);
        NetAttributesController minion = go.GetComponent<NetAttributesController>();
        minion.LaneNumber = lane;
        minion.SetLayers(LayerMask.LayerToName(side));
        minion.StartLane(lane == 0 ? laneA : laneB);
        // The new minion joins the NetAIStats list for its side and lane.
        NetAIStats aiStats = FindObjectOfType<NetAIStats>();
        (side == blueSideLayer ? (lane == 0 ? aiStats.blueMinionsInLaneA : aiStats.blueMinionsInLaneB) : (lane == 0 ? aiStats.redMinionsInLaneA : aiStats.redMinionsInLaneB)).Add(minion);
        contMinions++;
        totalSpawns++;
    }
	
	void CreateMinionsMP()
	{
		initialInstantiationsDone = true;
		DelaySpawn();
	}

    void DelaySpawn()
    {
        PopulaTotalMinions();
        // Lane 0 uses LaneA and lane 1 uses LaneB. Both sides' counts restart for each lane.
        for(int lane = 0; lane < 2; lane++){
            totalBlueReady = totalRedReady = 0;
            foreach(NetAttributesController minion in totalMinions){
                if(!minion.readyToSpawn) continue;
                // Ready minions are reused until a side has maxMinions on this lane; the count
                // also picks their spawn point.
                if(minion.myLayer == blueSideLayer && totalBlueReady < maxMinions) Spawn(minion, true, lane, totalBlueReady++);
                else if(minion.myLayer == redSideLayer && totalRedReady < maxMinions) Spawn(minion, false, lane, totalRedReady++);
            }
            Transform[] blue = lane == 0 ? laneA_Blue : laneB_Blue, red = lane == 0 ? laneA_Red : laneB_Red;
            // Spawn points are used in turn. For example, with 3 points and maxMinions 5, the
            // indices are 0, 1, 2, 0, 1.
            for(; totalBlueReady < maxMinions; totalBlueReady++) SpawnMP(blueMinionCreator, blue[totalBlueReady % blue.Length].position, blueSideLayer, lane);
            for(; totalRedReady < maxMinions; totalRedReady++) SpawnMP(redMinionCreator, red[totalRedReady % red.Length].position, redSideLayer, lane);
        }
    }

    void PopulaTotalMinions()
    {
        GameObject[] minions = GameObject.FindGameObjectsWithTag(TAG_MINION);
        totalMinions = new NetAttributesController[minions.Length];
        for(cont = 0; cont < minions.Length; cont++) totalMinions[cont] = minions[cont].GetComponent<NetAttributesController>();
    }

    public void Spawn(NetAttributesController minion, bool blueSide, int lane, int totalReady)
    {
        Transform[] spawnPoints = blueSide ? (lane == 0 ? laneA_Blue : laneB_Blue) : (lane == 0 ? laneA_Red : laneB_Red);
        minion.transform.position = spawnPoints[totalReady % spawnPoints.Length].position;
        minion.LaneNumber = lane;
        minion.AwakeCharacter();
        minion.StartLane(lane == 0 ? laneA : laneB);
        contMinions++;
        totalSpawns++;
    }

    public void PopulaSpawnPoints()
    {
        laneA_Blue = Children(SPAWN_POINTS_LANE_BLUE_A);
        laneB_Blue = Children(SPAWN_POINTS_LANE_BLUE_B);
        laneA_Red = Children(SPAWN_POINTS_LANE_RED_A);
        laneB_Red = Children(SPAWN_POINTS_LANE_RED_B);
    }

    Transform[] Children(string path)
    {
        // Each spawn point is a direct child of the named object.
        Transform parent = GameObject.Find(path).transform;
        Transform[] children = new Transform[parent.childCount];
        for(int i = 0; i < children.Length; i++) children[i] = parent.GetChild(i);
        return children;
    }

    void TimerToSpawn()
    {
        // Only raises the flag; Update spawns the wave on its next frame.
        if(canTimerSpawn && enableRespawn) canSpawn = true;
    }

    public void OnStartMatch()
    {
        isStarted = true;
        uinitialMinionSpawnTime = uLink.Network.time + secondsBeforeInitialMinionInstantiate;
    }
  
    void Update()
    {
        // Clients never spawn. Minions reach them through network instantiation.
        if(uLink.Network.isClient || !isStarted) return;
        if(!initialInstantiationsDone && uLink.Network.time >= uinitialMinionSpawnTime){
            CreateMinionsMP();
            // Runs once, because CreateMinionsMP marks the first wave as done. The repeating timer
            // starts with it.
            InvokeRepeating("TimerToSpawn", timerToSpawn, timerToSpawn);
        }
        if(!canSpawn || !enableRespawn) return;
        canSpawn = false;
        DelaySpawn();
    }

    void Start()
    {
        PopulaSpawnPoints();
    }

    public void EnableSpawn(bool bEnable)
    {
        enableRespawn = bEnable;
    }
}
