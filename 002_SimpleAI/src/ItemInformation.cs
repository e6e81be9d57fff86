using UnityEngine;

/// <summary>
/// The player's purse and item stock between matches, kept in PlayerPrefs: gold and crystals, and
/// how many of each item (by name) the player holds.
/// </summary>
public class ItemInformation : MonoBehaviour
{
	const string GOLD = "Gold";
	const string CRYSTALS = "Crystals";

	public static int gold { get { return PlayerPrefs.GetInt(GOLD); } set { PlayerPrefs.SetInt(GOLD, value); } }
	public static int crystals { get { return PlayerPrefs.GetInt(CRYSTALS); } set { PlayerPrefs.SetInt(CRYSTALS, value); } }

	public static int Quantity(Skill item)
	{
		return PlayerPrefs.GetInt(item.name);
	}

	public static bool Buy(Skill item, int quantity, int price, bool inCrystals)
	{
		if((inCrystals ? crystals : gold) < price) return false;
		if(inCrystals) crystals -= price;
		else gold -= price;
		PlayerPrefs.SetInt(item.name, Quantity(item) + quantity);
		return true;
	}
}
