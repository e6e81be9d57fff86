using UnityEngine;

public class PivotRotation : MonoBehaviour {
	
	int direction = 1;
	
	float timer = 0.0f;

	void FixedUpdate () {
	}
}
