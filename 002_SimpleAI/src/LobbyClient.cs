using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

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
	}
	
	void UpdateLobbyStatus()
	{
	}
	
	//----------------------------RPCs----------------------------------
	
	[RPC]
	void SyncLobbyStatus(int clients_lobby, int clients_match, int availableServers, int activeServers)
	{
	}
	
	public void StartClient(string accountID, bool connectSilently)
	{
    }
	
	public void QueuePlayNow()
	{
	}

	public void PlayNow()
	{
	}
	
	public void TryToFindMatchServer()
	{
	}
	
	[RPC]
	public void InvitedMatchServerFound()
	{
	}
	
	public void InviteGroup(string sendInvites)
	{
	}
		
	public void SetReady()
	{
	}
	
	public void QuitServer()
	{
	}
		
	[RPC]
	public void LostConnection()
	{
	}

	void uLobby_OnConnected()
	{		
	}
	
	void uLobby_OnFailedToConnect()
	{			
	}

	void uLobby_OnDisconnected()
	{
	}

	void ResetToMainMenuState()
	{
	}

	void RemoveOtherClient(IList<InternalPlayer> team, string playerAccountID)
	{
	}
	
	public void JoinBlueTeam()
	{
	}

	public void JoinRedTeam()
	{
	}
	
	public void SwichToBlueTeam()
	{
	}
	
	public void SwitchToRedTeam()
	{
    }
	
	public void SetCharacterSelection()
	{
	}
	
	public void SelectHero(HeroType hero)
	{
	}
  	
	public void SelectSkin(int index)
	{
	}
	
	[RPC]
	private void NewClientAddedToMatch(string playerAccountID, float currentTimeout, float finalTimeout, float teamTimeout, string serverIP, int serverPort)
    {
    }
    
    [RPC]
	private void ClientRemovedFromMatch(string playerAccountID)
    {
    }
    
    [RPC]
	private void AutoPickUpTeam(string playerAccountID)
    {
    }
    
    [RPC]
	private void BlueTeamMember(string playerAccountID)
    {
    }
    
    [RPC]
	private void RedTeamMember(string playerAccountID)
	{
	}
    
    [RPC]
	private void HeroSelected(string playerAccountID, int heroType)
	{
	}
	
	private void ClientHeroSelected(string playerAccountID, int heroType)
	{
	}
	
	private void ClientHeroSelected(IList<InternalPlayer> team, string playerAccountID, int heroType)
	{
	}
	
	public void ForceDisconnect()
	{
	}
    
	[RPC]
	private void NoFreeServerAvailable()
	{
	}
	
	[RPC]
	private void EnteringMatchAccessSequence(long matchServerID)
	{
	}

	[RPC]
	private void TeamFull()
	{
	}
	
	[RPC]
	private void ServerIsFull()
	{
	}
	
	
	[RPC]
	private void GameServerWasDisconnected()
	{
	}
	
	[RPC]
	private void ConnectToGameServer(string hostName, int port, string matchPassword)
	{
	}
	
	[RPC]
	private void HeroNotAvailableInTeam(int heroType)
	{
	}

	[RPC]
	private void LoginOK()
	{
	}
	
	[RPC]
	private void FormGroupMatchStarted()
	{
	}
	
	[RPC]
	private void ConfirmQueueCancel()
	{
	}
	
	[RPC]
	private void AskForResponse()
	{
	}

	[RPC]
	private void ValidationInfo(string accountID, int minimalVersion, DateTime timeLobbyNow, DateTime expireDate, int freeHero, int crystalPrice, int freeMatches, int eloRating, int connectedClients, int clientsInMatch, int availableServers, int activeServers)
	{
 	}	
	
	/// <summary>
	/// Updates the expire date.
	/// </summary>
	/// <param name='days'>
	/// Days.
	/// </param>
	public void UpdateExpireDate(TimeSpan days)
	{
	}
	
	[RPC]
	private void PingClient()
	{
	}
	
	#region Destroy
	
	void OnDestroy()
	{
	}
	
	public void OnApplicationPause(bool paused)
	{	
	}

	#endregion
}
