/*
 * Rocks the object about its z axis at 30 degrees per second and reverses every second, so it
 * swings between its start angle and 30 degrees from it.
 */
using UnityEngine;

public class PivotRotation : MonoBehaviour {
	
	int direction = 1;
	
	float timer = 0.0f;

	void FixedUpdate () {
		timer += Time.deltaTime;
		if (timer >= 1.0f) {
			timer = 0.0f;
			direction = -direction;
		}
		transform.Rotate(0, 0, direction * 30.0f * Time.deltaTime);
	}
}
