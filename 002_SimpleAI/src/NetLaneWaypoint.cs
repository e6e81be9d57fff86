/*
 * Moves lane units along their route. On the server, a minion or AI hero of this lane that stands
 * in this trigger while heading for this waypoint is sent on to its side's next waypoint. After
 * the last waypoint it is sent to the enemy nexus. The controller on the parent object numbers
 * this waypoint for both sides.
 */
using UnityEngine;

public class NetLaneWaypoint : MonoBehaviour
{
	const string ATTACK = "Attack";
	const string DEAD = "Dead";
	const string CHASE = "Chase";
	const string TARGET = "target";
	const string FIND_MINIONS = "Find Minions";
	const string FLEE = "Flee";
	const string TAG_MINION = "Minion";
	const string TAG_HERO = "Hero";
	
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
	NetAttributesController attributesController;
	
	int otherLayer;
	
	GameObject altarRed;
	GameObject altarBlue;
	
	void Start() {
		blueLayer = LayerMask.NameToLayer("BlueSide");
		redLayer = LayerMask.NameToLayer("RedSide");
		NetLaneWaypointController lane = transform.parent.GetComponent<NetLaneWaypointController>();
		blueWaypoints = lane.blueWaypoints;
		redWaypoints = lane.redWaypoints;
		NetAIStats aiStats = FindObjectOfType<NetAIStats>();
		nexusBlue = aiStats.blueNexus.gameObject;
		nexusRed = aiStats.redNexus.gameObject;
	}
	
	void OnTriggerStay(Collider other) {
		if(uLink.Network.isClient || (other.tag != TAG_MINION && other.tag != TAG_HERO)) return;
		attributesController = other.GetComponent<NetAttributesController>();
		otherLayer = other.gameObject.layer;
		// Network players, units of other lanes, and units on neither side layer, such as dead
		// ones, are left alone.
		if(attributesController.isNetworkPlayer || attributesController.LaneNumber != laneNumber || (otherLayer != blueLayer && otherLayer != redLayer)) return;
		int index = otherLayer == blueLayer ? indexBlue : indexRed;
		behavior = attributesController.behavior;
		string state = behavior.ActiveStateName;
		// The unit must be aiming at this exact waypoint, and units attacking, chasing, fleeing or
		// dead keep their state. For example, a blue minion at blue waypoint 2 of 4 gets waypoint
		// 3 next, and at waypoint 3 it gets the red nexus.
		if(attributesController.laneWayPoint != index || state == ATTACK || state == DEAD || state == CHASE || state == FLEE) return;
		GameObject[] waypoints = otherLayer == blueLayer ? blueWaypoints : redWaypoints;
		attributesController.laneWayPoint++;
		behavior.FsmVariables.GetFsmGameObject(TARGET).Value = index + 1 < waypoints.Length ? waypoints[index + 1] : (otherLayer == blueLayer ? nexusRed : nexusBlue);
		behavior.SendEvent(FIND_MINIONS);
	}
}
