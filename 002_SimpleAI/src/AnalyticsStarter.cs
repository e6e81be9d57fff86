using UnityEngine;

public class AnalyticsStarter : MonoBehaviour 
{
	//Starts the analytics session once, kept for the whole run
	void Start () 
	{
		if (FindObjectOfType(typeof(Analytics)) == null)
		{
			gameObject.AddComponent<Analytics>();
			DontDestroyOnLoad(gameObject);
		}
	}
	
	void Update () 
	{
	}
}
