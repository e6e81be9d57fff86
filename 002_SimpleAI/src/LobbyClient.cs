using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using uLobby;

#if (UNITY_IPHONE)
using GameCenter;
using OpenFeint;
#endif

public class LobbyClient : MonoBehaviour 
{
	private class InternalPlayer
	{
		public string accountID;		
		public HeroType selectedHero;
	}
	
	private enum LobbyClientState : byte
	{
		Connecting = 0,
		ConnectionFailed = 1,
		Validating = 2,
		LoginScreen = 3,
		WaitingForLoginOK = 4,
		MainMenu = 5,
		FormGroup = 6,
		QueuedToMatch = 7,
		CancelingQueue = 8,
		MatchAccessSequence = 9,
		CharacterSelection = 10,
		Ready = 11,
		ConnectingToGameServer = 12,
		Leaderboard = 13,
		Profile = 14,
		Database = 15
	}
	
    public enum TeamMember : byte
	{
		None = 0,
        Red = 1,
		Blue = 2
	}
	
	private const int MAX_SELECTABLE_HEROES = 8;
	private const int VERSION = 1;
	public bool started = false;
	
	public static int gameServerPort = 7777;
	public static string playerName = null;
	public static TeamMember team = TeamMember.None;
	public static HeroType selectedHero = HeroType.Unassigned;	
	public static int SkinIndex = 0;
	
	private const string GAME_CENTER_PREFIX = "gc_";
	private const string OPENFEINT_PREFIX = "of_";
	private const int AccountSystemPrefixLength = 3;
	
	[HideInInspector]
	public static bool isMatchActive = false;
	
	private DatabaseGUI databaseScript;
	private string lobbyServerHost = string.Empty;
	public int lobbyServerPort = -1;
	private string connectionStatus = "Status: Not Connected";
	private string errorFromServer = string.Empty;
	private string displayHudMessage;
	
	private LobbyClientState state = LobbyClientState.Connecting;
	
	private string accountID = string.Empty;
	private string invites = string.Empty;
	private long matchServerID = 0;
	private int eloRating = -1;
	private int freeMatchesRemaining = -1;
	private int spaceBeforeLowerButtons = 0; // environment variables for quick gui
	
	private static int maxPlayersPerTeam = 5;
	
	private IList<string> playerAccounts = new List<string>(maxPlayersPerTeam * 2 );
	private IList<InternalPlayer> redplayers = new List<InternalPlayer>(maxPlayersPerTeam);
	private IList<InternalPlayer> blueplayers = new List<InternalPlayer>(maxPlayersPerTeam);
	
	public MultiplayerSetupMatch multiplayerSetupMatch;
		
	private bool connected = false;
	private bool connectSilently = false;
	private bool forceDisconnect = false;
	
	public static string gameServerHostName = null;
		
	// Use this for initialization
	void Start() 
	{
		started = true;
		databaseScript = GetComponent<DatabaseGUI>();
		if (multiplayerSetupMatch == null)
			multiplayerSetupMatch = (MultiplayerSetupMatch)FindObjectOfType(typeof(MultiplayerSetupMatch));
		Lobby.AddListener(this);
	}
	
	void OnGUI()
	{
		if (databaseScript)
			databaseScript.OnGUI_Database();
	}
	
	void UpdateLobbyStatus()
	{
		if (connected)
			Lobby.RPC("UpdateLobbyStatus", Lobby.lobby);
	}
	
	//----------------------------RPCs----------------------------------
	
	[RPC]
	void SyncLobbyStatus(int clients_lobby, int clients_match, int availableServers, int activeServers)
	{
		multiplayerSetupMatch.UpdateClientsServers(clients_lobby, clients_match, availableServers, activeServers);
	}
	
	public void StartClient(string accountID, bool connectSilently)
	{
		this.accountID = accountID;
		playerName = accountID;
		this.connectSilently = connectSilently;
		forceDisconnect = false;
		state = LobbyClientState.Connecting;
		connectionStatus = "Status: Connecting";
		Lobby.ConnectAsClient(lobbyServerHost, lobbyServerPort);
    }
	
	public void QueuePlayNow()
	{
		if (MultiplayerSetupMatch.DateTimeExpire <= MultiplayerSetupMatch.ServerTime && freeMatchesRemaining <= 0)
		{
			displayHudMessage = "Subscription expired and no free matches left";
			multiplayerSetupMatch.ShowMessage(displayHudMessage);
			multiplayerSetupMatch.BringMultiplayerSetupMatch();
			return;
		}
		PlayNow();
	}

	public void PlayNow()
	{
		state = LobbyClientState.QueuedToMatch;
		Lobby.RPC("PlayNow", Lobby.lobby);
	}
	
	public void TryToFindMatchServer()
	{
		Lobby.RPC("TryToFindMatchServer", Lobby.lobby);
	}
	
	[RPC]
	public void InvitedMatchServerFound()
	{
		multiplayerSetupMatch.foundInvitedMatchServer = true;
		multiplayerSetupMatch.PlayNowInvited();
	}
	
	public void InviteGroup(string sendInvites)
	{
		invites = sendInvites;
		Lobby.RPC("InviteGroup", Lobby.lobby, sendInvites);
	}
		
	public void SetReady()
	{
		state = LobbyClientState.Ready;
		Lobby.RPC("SetReady", Lobby.lobby);
	}
	
	public void QuitServer()
	{
		state = LobbyClientState.CancelingQueue;
		Lobby.RPC("CancelQueue", Lobby.lobby);
	}
		
	[RPC]
	public void LostConnection()
	{
		errorFromServer = "Lost connection to the lobby";
		ForceDisconnect();
		multiplayerSetupMatch.ShowMessage(errorFromServer);
	}

	void uLobby_OnConnected()
	{
		connected = true;
		state = LobbyClientState.Validating;
		connectionStatus = "Status: Connected";
		Lobby.RPC("ValidateClient", Lobby.lobby, accountID);
	}
	
	void uLobby_OnFailedToConnect()
	{
		state = LobbyClientState.ConnectionFailed;
		connectionStatus = "Status: Connection failed";
		if (!connectSilently)
			multiplayerSetupMatch.ShowMessage(connectionStatus);
	}

	void uLobby_OnDisconnected()
	{
		connected = false;
		CancelInvoke("UpdateLobbyStatus");
		connectionStatus = "Status: Not Connected";
		if (forceDisconnect)
			return;
		state = LobbyClientState.ConnectionFailed;
		displayHudMessage = "Connection to the lobby lost";
		multiplayerSetupMatch.ShowMessage(displayHudMessage);
		multiplayerSetupMatch.ResetMultiplayer();
	}

	void ResetToMainMenuState()
	{
		state = LobbyClientState.MainMenu;
		playerAccounts.Clear();
		redplayers.Clear();
		blueplayers.Clear();
		team = TeamMember.None;
		selectedHero = HeroType.Unassigned;
		matchServerID = 0;
		multiplayerSetupMatch.ResetMultiplayer();
	}

	void RemoveOtherClient(IList<InternalPlayer> team, string playerAccountID)
	{
		for (int i = team.Count - 1; i >= 0; i--)
			if (team[i].accountID == playerAccountID)
				team.RemoveAt(i);
	}
	
	public void JoinBlueTeam()
	{
		Lobby.RPC("JoinTeam", Lobby.lobby, (int)TeamMember.Blue);
	}

	public void JoinRedTeam()
	{
		Lobby.RPC("JoinTeam", Lobby.lobby, (int)TeamMember.Red);
	}
	
	public void SwichToBlueTeam()
	{
		JoinBlueTeam();
	}
	
	public void SwitchToRedTeam()
	{
		JoinRedTeam();
    }
	
	public void SetCharacterSelection()
	{
		state = LobbyClientState.CharacterSelection;
		multiplayerSetupMatch.PickUpTeam(team == TeamMember.Blue ? PlayerData.TEAM_COLOR.BLUE : PlayerData.TEAM_COLOR.RED);
	}
	
	public void SelectHero(HeroType hero)
	{
		Lobby.RPC("SelectHero", Lobby.lobby, (int)hero);
	}
  	
	public void SelectSkin(int index)
	{
		SkinIndex = index;
	}
	
	[RPC]
	private void NewClientAddedToMatch(string playerAccountID, float currentTimeout, float finalTimeout, float teamTimeout, string serverIP, int serverPort)
    {
		playerAccounts.Add(playerAccountID);
		gameServerHostName = serverIP;
		gameServerPort = serverPort;
		multiplayerSetupMatch.AddToTeam(playerAccountID, PlayerData.TEAM_COLOR.NONE, currentTimeout, finalTimeout, teamTimeout);
    }
    
    [RPC]
	private void ClientRemovedFromMatch(string playerAccountID)
    {
		playerAccounts.Remove(playerAccountID);
		RemoveOtherClient(redplayers, playerAccountID);
		RemoveOtherClient(blueplayers, playerAccountID);
		multiplayerSetupMatch.RemoveFromTeam(playerAccountID);
    }
    
    [RPC]
	private void AutoPickUpTeam(string playerAccountID)
    {
		if (playerAccountID == accountID)
			multiplayerSetupMatch.multiplayerSelectTeam.CheckRandomTeam();
    }
    
    [RPC]
	private void BlueTeamMember(string playerAccountID)
    {
		RemoveOtherClient(redplayers, playerAccountID);
		RemoveOtherClient(blueplayers, playerAccountID);
		blueplayers.Add(new InternalPlayer { accountID = playerAccountID, selectedHero = HeroType.Unassigned });
		multiplayerSetupMatch.AddToTeam(playerAccountID, PlayerData.TEAM_COLOR.BLUE, 0, 0, 0);
		if (playerAccountID != accountID)
			return;
		team = TeamMember.Blue;
		SetCharacterSelection();
    }
    
    [RPC]
	private void RedTeamMember(string playerAccountID)
	{
		RemoveOtherClient(redplayers, playerAccountID);
		RemoveOtherClient(blueplayers, playerAccountID);
		redplayers.Add(new InternalPlayer { accountID = playerAccountID, selectedHero = HeroType.Unassigned });
		multiplayerSetupMatch.AddToTeam(playerAccountID, PlayerData.TEAM_COLOR.RED, 0, 0, 0);
		if (playerAccountID != accountID)
			return;
		team = TeamMember.Red;
		SetCharacterSelection();
	}
    
    [RPC]
	private void HeroSelected(string playerAccountID, int heroType)
	{
		ClientHeroSelected(playerAccountID, heroType);
		if (playerAccountID == accountID)
			selectedHero = (HeroType)heroType;
		multiplayerSetupMatch.HeroSelected(playerAccountID, heroType);
	}
	
	private void ClientHeroSelected(string playerAccountID, int heroType)
	{
		ClientHeroSelected(blueplayers, playerAccountID, heroType);
		ClientHeroSelected(redplayers, playerAccountID, heroType);
	}
	
	private void ClientHeroSelected(IList<InternalPlayer> team, string playerAccountID, int heroType)
	{
		foreach (InternalPlayer player in team)
			if (player.accountID == playerAccountID)
				player.selectedHero = (HeroType)heroType;
	}
	
	public void ForceDisconnect()
	{
		forceDisconnect = true;
		Lobby.Disconnect();
	}
    
	[RPC]
	private void NoFreeServerAvailable()
	{
		displayHudMessage = "No free server available";
		multiplayerSetupMatch.ShowMessage(displayHudMessage);
		ResetToMainMenuState();
	}
	
	[RPC]
	private void EnteringMatchAccessSequence(long matchServerID)
	{
		this.matchServerID = matchServerID;
		state = LobbyClientState.MatchAccessSequence;
		multiplayerSetupMatch.BringSelectScreen();
	}

	[RPC]
	private void TeamFull()
	{
		displayHudMessage = "Team is full";
		multiplayerSetupMatch.ShowMessage(displayHudMessage);
	}
	
	[RPC]
	private void ServerIsFull()
	{
		displayHudMessage = "Server is full";
		multiplayerSetupMatch.ShowMessage(displayHudMessage);
		ResetToMainMenuState();
	}
	
	
	[RPC]
	private void GameServerWasDisconnected()
	{
		displayHudMessage = "The game server was disconnected";
		multiplayerSetupMatch.ShowMessage(displayHudMessage);
		ResetToMainMenuState();
	}
	
	[RPC]
	private void ConnectToGameServer(string hostName, int port, string matchPassword)
	{
		state = LobbyClientState.ConnectingToGameServer;
		gameServerHostName = hostName;
		gameServerPort = port;
		GameClient gameClient = (GameClient)FindObjectOfType(typeof(GameClient));
		if (gameClient == null)
			return;
		gameClient.heroIndex = selectedHero;
		gameClient.skinIndex = SkinIndex;
		gameClient.Connect(hostName, port, playerName, team.ToString());
	}
	
	[RPC]
	private void HeroNotAvailableInTeam(int heroType)
	{
		displayHudMessage = (HeroType)heroType + " is already taken in your team";
		multiplayerSetupMatch.HeroNotAvailable();
	}

	[RPC]
	private void LoginOK()
	{
		state = LobbyClientState.MainMenu;
		InvokeRepeating("UpdateLobbyStatus", 5, 5);
	}
	
	[RPC]
	private void FormGroupMatchStarted()
	{
		state = LobbyClientState.FormGroup;
		multiplayerSetupMatch.StartedInvitedServer(invites);
	}
	
	[RPC]
	private void ConfirmQueueCancel()
	{
		ResetToMainMenuState();
	}
	
	[RPC]
	private void AskForResponse()
	{
		Lobby.RPC("ClientResponse", Lobby.lobby);
	}

	[RPC]
	private void ValidationInfo(string accountID, int minimalVersion, DateTime timeLobbyNow, DateTime expireDate, int freeHero, int crystalPrice, int freeMatches, int eloRating, int connectedClients, int clientsInMatch, int availableServers, int activeServers)
	{
		this.accountID = accountID;
		playerName = accountID;
		multiplayerSetupMatch.ChangeAccountID(accountID);
		if (VERSION < minimalVersion)
		{
			displayHudMessage = "A new version is available, please update";
			ForceDisconnect();
			multiplayerSetupMatch.AsfkForUpdateGame();
			return;
		}
		this.eloRating = eloRating;
		freeMatchesRemaining = freeMatches;
		MultiplayerSetupMatch.ServerTime = timeLobbyNow;
		multiplayerSetupMatch.LoadExpireData(expireDate);
		multiplayerSetupMatch.SetFreeHero(freeHero);
		multiplayerSetupMatch.BringMultiplayerSetupMatch(crystalPrice, freeMatches);
		SyncLobbyStatus(connectedClients, clientsInMatch, availableServers, activeServers);
		state = LobbyClientState.WaitingForLoginOK;
		Lobby.RPC("Login", Lobby.lobby, accountID);
 	}	
	
	/// <summary>
	/// Updates the expire date.
	/// </summary>
	/// <param name='days'>
	/// Days.
	/// </param>
	public void UpdateExpireDate(TimeSpan days)
	{
		multiplayerSetupMatch.UpdateSubscriptionTime(days.Days);
	}
	
	[RPC]
	private void PingClient()
	{
		Lobby.RPC("ClientResponse", Lobby.lobby);
	}
	
	#region Destroy
	
	void OnDestroy()
	{
		if (connected)
			ForceDisconnect();
	}
	
	public void OnApplicationPause(bool paused)
	{
		if (paused && connected)
			ForceDisconnect();
		else if (!paused && !connected && state != LobbyClientState.Connecting)
			StartClient(accountID, true);
	}

	#endregion
}
