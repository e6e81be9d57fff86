/*
 * Stamps each waypoint with its index in the blue and red arrays; LaneWaypoint compares that index
 * with each unit's progress counter.
 */
using UnityEngine;
public class LaneWaypointController : MonoBehaviour {
	public GameObject[] blueWaypoints;
	public GameObject[] redWaypoints;
	
	void Awake()
	{
		for(int i = 0; i < blueWaypoints.Length; i++) blueWaypoints[i].GetComponent<LaneWaypoint>().indexBlue = i;
		for(int i = 0; i < redWaypoints.Length; i++) redWaypoints[i].GetComponent<LaneWaypoint>().indexRed = i;
	}
}
