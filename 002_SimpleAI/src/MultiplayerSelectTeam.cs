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
	}
	
	public void ResetRoom()
	{
	}
	
	public void AddToTeam(string accountID, PlayerData.TEAM_COLOR teamColor)
	{
	}
	
	public void RemoveFromInterface(KeyValuePair<int,PlayerData> player)
	{
	}
	
	public void RemoveFromTeam(string accountID)
	{
	}
	
	public void UpdatePlayers()
	{
	}
	
	public void PickUpBlueTeam()
	{
	}
	
	public void PickUpRedTeam()
	{
	}
	
	void ChangeTeam( PlayerData.TEAM_COLOR newTeamColor )
	{
	}
	
	public void CheckRandomTeam()
	{
	}
	
	public void RepickTeam()
	{
	}
}
