using UnityEngine;

/// <summary>
/// Tints an item slot red for a moment when its use fails.
/// </summary>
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
