/*
 * Forwards trigger enter and exit events as named SendMessage calls to the object assigned in the
 * public gameObject field.
 */
using UnityEngine;

public class TriggerSendMessage : MonoBehaviour {
	
	/// <summary>
	/// This field hides the component's own gameObject property, so messages go to the assigned
	/// object.
	/// </summary>
	public GameObject gameObject;
	public string onEnterMessage;
	public string onExitMessage;

	void OnTriggerEnter(Collider col)
	{
		gameObject.SendMessage(onEnterMessage);
	}
	
	void OnTriggerExit(Collider col)
	{
		gameObject.SendMessage(onExitMessage);
	}
}
