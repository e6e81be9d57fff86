/*
 * Shows in the GUIText the mean of the per-frame rates over each updateInterval. For example, with
 * timeScale 1 and frames of 0.02 s and 0.04 s, it shows 37.50 FPS.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour 
{
	public float updateInterval = 1.0f;
	private float accum;
	private int frames;
	private float timeleft;
	
	void Start() 
	{
		timeleft = updateInterval;
	}

	void Update() 
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		if (timeleft <= 0.0f)
		{
			guiText.text = (accum / frames).ToString("f2") + " FPS";
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
