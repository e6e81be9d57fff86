using UnityEngine;


public class LobbyGameServer : MonoBehaviour
{	
	public int lobbyServerPort = 6999;
	public string lobbyServerHost = string.Empty;
	public int serverPort = 9999;
	public string serverIp = string.Empty;
	
	/// <summary>
	/// 200 ms is 0.2 seconds.
	/// </summary>
	public int interPolationBackTimeMs = 200;
	
	private string connectionStatus = "Not Connected";
    
    
   #region Monobehaviour 
	// Use this for initialization
	void Start()
	{				
	}
	
	void GetCommandLineArgs()
	{
	}

	void OnGUI()
	{
	}

	// Update is called once per frame
	void Update()
	{		
	}
	
	void uLobby_OnDisconnected()
	{		
	}
	
	#endregion		
	
	#region uLink
	
	void uLink_OnServerUninitialized()
	{		
	}
	
	void uLobby_OnConnected()
	{		
	}
    
    /// <summary>
    /// These fields are declared partway through the class but are still in scope for every member.
    /// </summary>
    private float timerToRestart;
    private float restartTime;
    
    //-------------------------RPCs-------------------------------
	
    [RPC]
    private void MatchMakingStarted(long serverID, string matchPassword)
    {
 	}
	
	// Notify server that we are accepting connections now
	public void DeregisterActiveMatchserver()
	{		
	}
	

	public void ConfirmMatchSpend(string accountID)
	{		
	}
	
	public void SaveMatchResult(string match_result, int eloBlue, int eloRed)
	{
	}
	
	/// <summary>
	/// The ratings arrive blue first, then red, the same order as GameServer.SetTotalPlayers, so
	/// swapping them would assign each team the other's rating.
	/// </summary>
	[RPC]
	private void TotalPlayersConnecting(int total, int blueElo, int redElo)
	{
	}	
		
	#endregion
}
