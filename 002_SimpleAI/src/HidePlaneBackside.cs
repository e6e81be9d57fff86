using UnityEngine;

public class HidePlaneBackside : MonoBehaviour 
{
	
	/// <summary>
	/// This runs every frame, so its cost scales with frame rate.
	/// </summary>
	void Update () 
	{
	}
}
