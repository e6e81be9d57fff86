/*
 * In Awake, tells each waypoint its position in the blue and red routes, before the waypoints read
 * their routes in Start.
 */
using UnityEngine;

public class NetLaneWaypointController : MonoBehaviour
{
	public GameObject[] blueWaypoints;
	public GameObject[] redWaypoints;
	
	void Awake() {
		for(int i = 0; i < blueWaypoints.Length; i++) blueWaypoints[i].GetComponent<NetLaneWaypoint>().indexBlue = i;
		for(int i = 0; i < redWaypoints.Length; i++) redWaypoints[i].GetComponent<NetLaneWaypoint>().indexRed = i;
	}
}
