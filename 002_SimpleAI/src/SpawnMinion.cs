using UnityEngine;

public class SpawnMinion : MonoBehaviour {
	
	/// <summary>
	/// Scene paths passed to lookups by name; they must match the scene hierarchy exactly.
	/// </summary>
	private const string LANE_A = "Lanes/LaneA";
	private const string LANE_B = "Lanes/LaneB";

	/// <summary>
	/// Each team has its own spawn point group for each of the two lanes.
	/// </summary>
	private const string SPAWN_POINTS_LANE_BLUE_A = "SpawnPoints/LaneBlueA";
	private const string SPAWN_POINTS_LANE_BLUE_B = "SpawnPoints/LaneBlueB";
	
	private const string SPAWN_POINTS_LANE_RED_A = "SpawnPoints/LaneRedA";
	private const string SPAWN_POINTS_LANE_RED_B = "SpawnPoints/LaneRedB";

	/// <summary>
	/// Tag string; it must match a tag defined in the project's tag settings.
	/// </summary>
	private const string TAG_MINION = "Minion";
	
	public Transform[] laneA_Red;
	public Transform[] laneA_Blue;
	public Transform[] laneB_Red;
	public Transform[] laneB_Blue;
	
	private GameObject laneA;
	private GameObject laneB;
	private int totalRedReady;
	private int totalBlueReady;
	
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
	}

	private void PopulaTotalMinions()
	{
	}
	
	/// <summary>
	/// The lane index and ready count are supplied by the caller for each spawned minion.
	/// </summary>
	public void Spawn(AttributesController minion, bool blueSide, int lane, int totalReady)
	{
	}
	
	public void PopulaSpawnPoints()
	{
	}

	private void TimerToSpawn()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Public switch so other scripts can pause or resume minion spawning.
	/// </summary>
	public void EnableSpawn(bool bEnable)
	{
	}
}
