/*
 * Tracks team counts for team selection and passes team changes to MultiplayerSetupMatch. Every
 * add or remove recounts blue and red players from the shared player data. CheckRandomTeam places
 * a player who has not picked on the smaller team, or on a random one when the teams are even.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiplayerSelectTeam : MonoBehaviour
{
	//GUI Elements
	
	List<Transform> waitingPlayerParent;
	List<Transform> bluePlayersParent;
	List<Transform> redPlayerParent;
	
	bool[] filledPlayers, filledBlueTeam, filledRedTeam;
	
	MultiplayerSetupMatch multiplayerSetupMatch;
	
	bool teamPicked;
	
	int bluePlayersCount;
	int redPlayersCount;
	
	bool randomPicked;

	void Start()
	{
		multiplayerSetupMatch = (MultiplayerSetupMatch)FindObjectOfType(typeof(MultiplayerSetupMatch));
		ResetRoom();
	}
	
	public void ResetRoom()
	{
		teamPicked = false;
		bluePlayersCount = redPlayersCount = 0;
	}
	
	public void AddToTeam(string accountID, PlayerData.TEAM_COLOR teamColor)
	{
		UpdatePlayers();
	}
	
	public void RemoveFromInterface(KeyValuePair<int,PlayerData> player)
	{
	}
	
	public void RemoveFromTeam(string accountID)
	{
		UpdatePlayers();
	}
	
	public void UpdatePlayers()
	{
		ResetRoom();
		// teamPicked follows whether the local player already has a team, not only a pick made on
		// this screen.
		teamPicked = multiplayerSetupMatch.myTeamColor != PlayerData.TEAM_COLOR.NONE;
		foreach (PlayerData player in multiplayerSetupMatch.playersDataDict.Values)
		{
			if (player.TeamColor == PlayerData.TEAM_COLOR.BLUE)
				bluePlayersCount++;
			else if (player.TeamColor == PlayerData.TEAM_COLOR.RED)
				redPlayersCount++;
		}
	}
	
	public void PickUpBlueTeam()
	{
		ChangeTeam(PlayerData.TEAM_COLOR.BLUE);
	}
	
	public void PickUpRedTeam()
	{
		ChangeTeam(PlayerData.TEAM_COLOR.RED);
	}
	
	void ChangeTeam( PlayerData.TEAM_COLOR newTeamColor )
	{
		// Choosing the current team sends nothing.
		if (newTeamColor == multiplayerSetupMatch.myTeamColor)
			return;
		teamPicked = true;
		if (newTeamColor == PlayerData.TEAM_COLOR.BLUE)
			multiplayerSetupMatch.SwichToBlueTeam();
		else
			multiplayerSetupMatch.SwitchToRedTeam();
	}
	
	public void CheckRandomTeam()
	{
		if (teamPicked)
			return;
		// E.g. blue 2 and red 1 gives red; 1 and 1 gives a coin toss, since Random.Range(0, 2)
		// returns 0 or 1.
		if (bluePlayersCount == redPlayersCount)
			ChangeTeam(Random.Range(0, 2) == 0 ? PlayerData.TEAM_COLOR.BLUE : PlayerData.TEAM_COLOR.RED);
		else
			ChangeTeam(bluePlayersCount < redPlayersCount ? PlayerData.TEAM_COLOR.BLUE : PlayerData.TEAM_COLOR.RED);
	}
	
	public void RepickTeam()
	{
		// Clearing teamPicked lets CheckRandomTeam place the player again.
		teamPicked = false;
		multiplayerSetupMatch.RepickTeam();
	}
}
