/*
 * Shows each team's slots in hero selection as empty or filled. Start collects numbered child
 * transforms by name. Each selection change redraws from the shared player data rather than from
 * its arguments.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiplayerSelectHero : MonoBehaviour {

    public Rect blackTexture;
    Transform[] bluePlayers;
    Transform[] redPlayers;
    Transform[] bluePlayerEmpty;
    Transform[] redPlayerEmpty;
    Transform[] bluePlayerFilled;
    Transform[] redPlayerFilled;
	
	MultiplayerSetupMatch multiplayerSetupMatch;
	
    
	void Start()
	{
		multiplayerSetupMatch = (MultiplayerSetupMatch)FindObjectOfType(typeof(MultiplayerSetupMatch));
		bluePlayers = Slots("Blue");
		redPlayers = Slots("Red");
		bluePlayerEmpty = Slots("BlueEmpty");
		redPlayerEmpty = Slots("RedEmpty");
		bluePlayerFilled = Slots("BlueFilled");
		redPlayerFilled = Slots("RedFilled");
	}
	
	Transform[] Slots(string name)
	{
		List<Transform> slots = new List<Transform>();
		// Collects children with a running suffix, e.g. Blue0, Blue1, Blue2, and stops at the
		// first missing number.
		while (transform.Find(name + slots.Count))
			slots.Add(transform.Find(name + slots.Count));
		return slots.ToArray();
	}

	public void ResetHeroes()
	{
		UpdateSelectedHero();
	}
	
	public void RemoveFromHeroSelection(string accountID)
	{
		UpdateSelectedHero();
	}
	
	public void AddToHeroSelection(string accountID)
	{
		UpdateSelectedHero();
	}
	
	public void UpdateSelectedHero()
	{
		// Before Start has run the arrays are null and the redraw is skipped.
		if (bluePlayerFilled == null)
			return;
		foreach (PlayerData player in multiplayerSetupMatch.playersDataDict.Values)
			if (player.TeamColor != PlayerData.TEAM_COLOR.NONE)
			{
				// MyIndexTeam picks the slot, so each team needs at least as many slots as it has
				// players.
				bool blue = player.TeamColor == PlayerData.TEAM_COLOR.BLUE;
				(blue ? bluePlayerFilled : redPlayerFilled)[player.MyIndexTeam].gameObject.SetActive(player.MyHeroStats != null);
				(blue ? bluePlayerEmpty : redPlayerEmpty)[player.MyIndexTeam].gameObject.SetActive(player.MyHeroStats == null);
			}
	}
}
