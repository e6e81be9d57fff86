/*
 * Flashes this object's material red for 0.3 seconds, then sets it to white.
 */
using UnityEngine;

public class ItemColorModifier : MonoBehaviour
{
	public void ItemFailModifier()
	{
		renderer.material.color = Color.red;
		Invoke("RestoreColor", 0.3f);
	}

	void RestoreColor()
	{
		renderer.material.color = Color.white;
	}
}
