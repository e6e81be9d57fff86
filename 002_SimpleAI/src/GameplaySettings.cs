using UnityEngine;

/// <summary>
/// The item slots chosen for the match; ITEMLIST[i] is the Item in slot i.
/// </summary>
public class GameplaySettings : MonoBehaviour
{
	public static GameplaySettings instance;
	public static Item[] ITEMLIST = new Item[0];

	void Awake()
	{
		instance = this;
	}
}
