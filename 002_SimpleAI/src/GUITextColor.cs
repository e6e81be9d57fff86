/*
 * Gives this GUIText its own copy of its material, so colour changes to it affect no other text.
 */
using UnityEngine;

public class GUITextColor : MonoBehaviour {
	
	void Awake()
	{
		guiText.material = new Material(guiText.material);
	}
	
}
