using UnityEngine;

public partial class ItemManager
{
	void DisableTexts()
	{
	}
}
