/*
 * Flips a GameObject's active state. The object comes from the inspector or, failing that, is
 * found by name in Start.
 */
using UnityEngine;

public class ToggleObject : MonoBehaviour {

	public string gameObjectName;
	public GameObject gObject;
		
	// Use this for initialization
	void Start ()
	{
		// The name lookup runs only when no object was assigned.
		if (gObject == null)
			gObject = GameObject.Find(gameObjectName);
	}
	
	private void Toggle()
	{
		gObject.SetActive(!gObject.activeSelf);
	}
}
