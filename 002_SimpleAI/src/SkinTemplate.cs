/*
 * Holds the data for one skin entry. SetSkin marks the entry as selected and passes its intIndex
 * to the scene's LobbyClient.
 */
using UnityEngine;

public class SkinTemplate : MonoBehaviour {
	
	public int intIndex;
	public int intPosition;
	public enum BACKGROUND_COLOR{NONE, BLUE, GREEN, RED, YELLOW, PURPLE};
	public BACKGROUND_COLOR backgroundColor = BACKGROUND_COLOR.NONE;
	[HideInInspector]
	public HeroStats myHeroStats;
	public string skinID;
	public int price;
	public bool isGold;	
	public bool isFree;
	[HideInInspector]
	public bool isSelected;
	
	public void SetSkin()
	{
		// The flag is set before the call, so the entry reads as selected even if the lobby call
		// fails.
		isSelected = true;
		((LobbyClient)FindObjectOfType(typeof(LobbyClient))).SelectSkin(intIndex);
	}
}
