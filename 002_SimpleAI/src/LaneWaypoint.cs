/*
 * A trigger on a lane that moves AI minions and heroes on to their next waypoint. Start reads this
 * lane's blue and red waypoint arrays from the parent LaneWaypointController and the two nexus
 * objects from AIStats. For a unit on this lane and on a side layer whose progress counter equals
 * this waypoint's index for its side, OnTriggerStay bumps the counter, retargets the unit's
 * PlayMaker FSM and sends Find Minions.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class LaneWaypoint : MonoBehaviour
{
    private const string ATTACK = "Attack";
    private const string DEAD = "Dead";
    private const string CHASE = "Chase";
    private const string TARGET = "target";
    private const string FIND_MINIONS = "Find Minions";
    private const string FLEE = "Flee";
    private const string TAG_MINION = "Minion";
    private const string TAG_HERO = "Hero";

	int blueLayer;
	int redLayer;
		
	GameObject nexusBlue;
	GameObject nexusRed;
	
	public int indexRed;
	public int indexBlue;	
	
	GameObject[] blueWaypoints;
	GameObject[] redWaypoints;
	
	public int laneNumber;
	
	public bool isTower;
	
	PlayMakerFSM behavior;
	
	AttributesController attributesController;
	Brain brain;
	
	int otherLayer;
	AIStats aiStats;
	
	GameObject altarRed;
	GameObject altarBlue;

	void Start()
	{
		blueLayer = LayerMask.NameToLayer("BlueSide");
		redLayer = LayerMask.NameToLayer("RedSide");
		LaneWaypointController lane = transform.parent.GetComponent<LaneWaypointController>();
		blueWaypoints = lane.blueWaypoints;
		redWaypoints = lane.redWaypoints;
		aiStats = FindObjectOfType<AIStats>();
		nexusBlue = aiStats.blueNexus.gameObject;
		nexusRed = aiStats.redNexus.gameObject;
	}
	
	void OnTriggerStay(Collider other)
	{
		if(other.tag != TAG_MINION && other.tag != TAG_HERO) return;
		attributesController = other.GetComponent<AttributesController>();
		otherLayer = other.gameObject.layer;
		// Player-controlled units, units of another lane and objects on neither side layer are
		// ignored.
		if(attributesController.isPlayer || attributesController.LaneNumber != laneNumber || (otherLayer != blueLayer && otherLayer != redLayer)) return;
		int index = otherLayer == blueLayer ? indexBlue : indexRed;
		behavior = attributesController.behavior;
		string state = behavior.ActiveStateName;
		// The counter check makes this waypoint act only once per unit, because after the
		// increment below the counter no longer equals this index. Units that are attacking,
		// chasing, fleeing or dead keep their current target.
		if(attributesController.laneWayPoint != index || state == ATTACK || state == DEAD || state == CHASE || state == FLEE) return;
		GameObject[] waypoints = otherLayer == blueLayer ? blueWaypoints : redWaypoints;
		attributesController.laneWayPoint++;
		// Past the last waypoint the target becomes the opposing nexus; e.g. with 3 blue
		// waypoints, index 2 gives 3, which is not below 3, so a blue unit heads for nexusRed.
		behavior.FsmVariables.GetFsmGameObject(TARGET).Value = index + 1 < waypoints.Length ? waypoints[index + 1] : (otherLayer == blueLayer ? nexusRed : nexusBlue);
		behavior.SendEvent(FIND_MINIONS);
	}
}
