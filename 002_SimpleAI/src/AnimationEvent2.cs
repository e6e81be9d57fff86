/*
 * Two event handlers: one activates a chosen object and the other deactivates a second chosen
 * object.
 */
using UnityEngine;

public class AnimationEvent2 : MonoBehaviour {

	public GameObject objectToActivate;
	public GameObject objetctToFinish;
	
	void OnActivate ()
	{
		objectToActivate.SetActive(true);
	}
	
	void OnFinish ()
	{
		objetctToFinish.SetActive(false);
	}
}
