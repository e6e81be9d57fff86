using UnityEngine;

public class FPSCounter : MonoBehaviour 
{
	public float updateInterval = 1.0f;
	/// <summary>
	/// These are per-instance running totals, and each starts at zero.
	/// </summary>
	private float accum;
	private int frames;
	private float timeleft;
	
	void Start() 
	{
	}

	void Update() 
	{
	}
}
