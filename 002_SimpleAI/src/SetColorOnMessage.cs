/*
 * Sets this renderer's material colour when a SetColor message arrives.
 */
using UnityEngine;

public class SetColorOnMessage : MonoBehaviour {

	void SetColor(Color color)
	{
		renderer.material.color = color;
	}
}
