using UnityEngine;

/// <summary>
/// A button's state: pressing it runs its action only while it is enabled.
/// </summary>
public class GUIButtonState : MonoBehaviour
{
	public bool isEnabled = true;
	public System.Action onPress;

	public void SetState(bool enabled)
	{
		isEnabled = enabled;
	}

	//Called by the button
	public void Press()
	{
		if (isEnabled && onPress != null)
			onPress();
	}
}
