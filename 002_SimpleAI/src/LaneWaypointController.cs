using UnityEngine;
public class LaneWaypointController : MonoBehaviour {
	public GameObject[] blueWaypoints;
	public GameObject[] redWaypoints;
	
	void Awake()
	{
	}
}
