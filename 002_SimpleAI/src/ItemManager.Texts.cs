/*
 * Hides every child of the quantity and level background transforms.
 */
using UnityEngine;

public partial class ItemManager
{
	void DisableTexts()
	{
		foreach(Transform text in quantityBackground) text.gameObject.SetActive(false);
		foreach(Transform text in levelBackground) text.gameObject.SetActive(false);
	}
}
