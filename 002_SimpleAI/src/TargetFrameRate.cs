/*
 * Sets the application's target frame rate from frameRate once, on Awake.
 */
using UnityEngine;

public class TargetFrameRate : MonoBehaviour {

	public int frameRate = 30;
	
	void Awake()
	{
		Application.targetFrameRate = frameRate;
	}
}
