/*
 * Enables the renderer only while the main camera is on the side that the plane's up vector faces.
 */
using UnityEngine;

public class HidePlaneBackside : MonoBehaviour 
{
	
	void Update () 
	{
		renderer.enabled = Vector3.Dot(transform.up, Camera.main.transform.position - transform.position) > 0;
	}
}
