/*
 * Spawns minions into two lanes. Awake finds the lane objects and AIStats. Start collects the
 * spawn points, caches every object tagged Minion, and starts a timer that sets canSpawn every
 * timerToSpawn seconds. Update consumes that flag: for each lane it moves ready minions of each
 * side onto that side's spawn points, up to maxMinions per side, and starts them down the lane.
 * Spawn also registers each minion in the matching AIStats lane list. EnableSpawn gates both the
 * timer and Update.
 */
using UnityEngine;

public class SpawnMinion : MonoBehaviour {
	
	private const string LANE_A = "Lanes/LaneA";
	private const string LANE_B = "Lanes/LaneB";

	private const string SPAWN_POINTS_LANE_BLUE_A = "SpawnPoints/LaneBlueA";
	private const string SPAWN_POINTS_LANE_BLUE_B = "SpawnPoints/LaneBlueB";
	
	private const string SPAWN_POINTS_LANE_RED_A = "SpawnPoints/LaneRedA";
	private const string SPAWN_POINTS_LANE_RED_B = "SpawnPoints/LaneRedB";

	private const string TAG_MINION = "Minion";
	
	public Transform[] laneA_Red;
	public Transform[] laneA_Blue;
	public Transform[] laneB_Red;
	public Transform[] laneB_Blue;
	
	private GameObject laneA;
	private GameObject laneB;
	private int totalRedReady;
	private int totalBlueReady;
	
	/// <summary>
	/// A snapshot taken once in Start. Minions tagged later are never spawned by this component.
	/// </summary>
	public AttributesController[] totalMinions;
	private int cont;
	
	public bool canSpawn;
	public bool canTimerSpawn;
	public float timerToSpawn;
	public int contMinions;
	public int redMinionsReady;
	public int blueMinionsReady;
	
	private PlayMakerFSM fsm;
	private bool doTriggerStay;
	public int maxMinions;
	
	private AIStats aiStats;
	
	private int redSideLayer;
	private int blueSideLayer;
	private int totalSpawns;
	
	private bool enableSpawn;

	void Awake ()
	{
		redSideLayer = LayerMask.NameToLayer("RedSide");
		blueSideLayer = LayerMask.NameToLayer("BlueSide");
		laneA = GameObject.Find(LANE_A);
		laneB = GameObject.Find(LANE_B);
		aiStats = FindObjectOfType<AIStats>();
		enableSpawn = true;
	}

	private void PopulaTotalMinions()
	{
		GameObject[] minions = GameObject.FindGameObjectsWithTag(TAG_MINION);
		totalMinions = new AttributesController[minions.Length];
		// The array has one slot per tagged object. An object without an AttributesController
		// leaves a null slot, and Update would fail on it.
		for(cont = 0; cont < minions.Length; cont++) totalMinions[cont] = minions[cont].GetComponent<AttributesController>();
	}
	
	public void Spawn(AttributesController minion, bool blueSide, int lane, int totalReady)
	{
		// Picks the side's spawn points for the lane. Lane 0 is A and any other value is B.
		Transform[] spawnPoints = blueSide ? (lane == 0 ? laneA_Blue : laneB_Blue) : (lane == 0 ? laneA_Red : laneB_Red);
		// The modulo spreads minions over the spawn points and wraps around. For example, with 3
		// points, totalReady 4 lands on point 1.
		minion.transform.position = spawnPoints[totalReady % spawnPoints.Length].position;
		minion.LaneNumber = lane;
		minion.AwakeCharacter();
		minion.StartLane(lane == 0 ? laneA : laneB);
		System.Collections.Generic.List<AttributesController> laneMinions = blueSide ? (lane == 0 ? aiStats.blueMinionsInLaneA : aiStats.blueMinionsInLaneB) : (lane == 0 ? aiStats.redMinionsInLaneA : aiStats.redMinionsInLaneB);
		// The Contains check keeps a respawned minion from being listed twice in its AIStats lane
		// list.
		if(!laneMinions.Contains(minion)) laneMinions.Add(minion);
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
	
	private Transform[] Children(string path)
	{
		// GameObject.Find with a slash path looks up a nested object. Only direct children are
		// returned, in hierarchy order.
		Transform parent = GameObject.Find(path).transform;
		Transform[] children = new Transform[parent.childCount];
		for(int i = 0; i < children.Length; i++) children[i] = parent.GetChild(i);
		return children;
	}

	private void TimerToSpawn()
	{
		// Only raises the flag. The spawning itself waits for the next Update.
		if(canTimerSpawn && enableSpawn) canSpawn = true;
	}

	// Update is called once per frame
	void Update ()
	{
		// Clearing canSpawn first means each timer tick produces at most one spawn round.
		if(!canSpawn || !enableSpawn) return;
		canSpawn = false;
		for(int lane = 0; lane < 2; lane++){
			// Both counters restart per lane, so maxMinions is a cap per side per lane pass. For
			// example, with maxMinions 4 and six ready blue minions, one pass spawns the first
			// four in array order.
			totalBlueReady = totalRedReady = 0;
			foreach(AttributesController minion in totalMinions){
				if(!minion.readyToSpawn) continue;
				if(minion.myLayer == blueSideLayer && totalBlueReady < maxMinions) Spawn(minion, true, lane, totalBlueReady++);
				else if(minion.myLayer == redSideLayer && totalRedReady < maxMinions) Spawn(minion, false, lane, totalRedReady++);
			}
		}
	}

	// Use this for initialization
	void Start () {
		PopulaSpawnPoints();
		PopulaTotalMinions();
		// The first tick comes after timerToSpawn seconds, then one tick every timerToSpawn
		// seconds.
		InvokeRepeating("TimerToSpawn", timerToSpawn, timerToSpawn);
	}
	
	public void EnableSpawn(bool bEnable)
	{
		enableSpawn = bEnable;
	}
}
