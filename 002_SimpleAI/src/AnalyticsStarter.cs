using UnityEngine;

public class AnalyticsStarter : MonoBehaviour 
{
	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
