using UnityEngine;

/// <summary>
/// Holds one lane's waypoints for each side.
/// </summary>
public class NetLaneWaypointController : MonoBehaviour
{
	public GameObject[] blueWaypoints;
	public GameObject[] redWaypoints;
	
	void Awake() {
	}
}
