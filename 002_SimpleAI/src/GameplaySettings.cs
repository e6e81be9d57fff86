/*
 * Holds the last awakened instance and a shared item list that starts empty.
 */
using UnityEngine;

public class GameplaySettings : MonoBehaviour
{
	public static GameplaySettings instance;
	public static Item[] ITEMLIST = new Item[0];

	void Awake()
	{
		instance = this;
	}
}
