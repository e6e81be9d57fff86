/*
 * Connects a game server process to the lobby and passes lobby traffic to the GameServer component
 * on the same object. Command-line switches can override the hosts, ports and restart delay before
 * the lobby connection starts. SaveMatchResult schedules a shutdown restartTime seconds later.
 * Losing either the lobby or the uLink server quits the application.
 */
using UnityEngine;
using uLobby;


public class LobbyGameServer : MonoBehaviour
{	
	public int lobbyServerPort = 6999;
	public string lobbyServerHost = string.Empty;
	public int serverPort = 9999;
	public string serverIp = string.Empty;
	
	public int interPolationBackTimeMs = 200;
	
	private string connectionStatus = "Not Connected";
    
    
   #region Monobehaviour 
	// Use this for initialization
	void Start()
	{
		GetCommandLineArgs();
		Lobby.AddListener(this);
		Lobby.ConnectAsServer(lobbyServerHost, lobbyServerPort);
		connectionStatus = "Connecting to the lobby";
	}
	
	void GetCommandLineArgs()
	{
		string[] args = System.Environment.GetCommandLineArgs();
		// Starts at 1 to skip the program path, and stops one short of the end so every switch has
		// a value after it. A number that fails to parse makes Parse throw.
		for (int i = 1; i + 1 < args.Length; i++)
		{
			if (args[i] == "-lobbyHost") lobbyServerHost = args[i + 1];
			if (args[i] == "-lobbyPort") lobbyServerPort = int.Parse(args[i + 1]);
			if (args[i] == "-serverIp") serverIp = args[i + 1];
			if (args[i] == "-serverPort") serverPort = int.Parse(args[i + 1]);
			// Parsed with the invariant culture, so "-restartTime 2.5" means two and a half
			// seconds under any system locale.
			if (args[i] == "-restartTime") restartTime = float.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	void OnGUI()
	{
		GUILayout.Label(connectionStatus);
	}

	// Update is called once per frame
	void Update()
	{
		// Zero means no restart is scheduled. Otherwise nothing happens until Time.time reaches
		// the scheduled moment, and the timer is then cleared so the shutdown runs only once.
		if (timerToRestart <= 0 || Time.time < timerToRestart)
			return;
		timerToRestart = 0;
		Debug.Log("Restarting the game server");
		uLink_OnServerUninitialized();
	}
	
	void uLobby_OnDisconnected()
	{
		connectionStatus = "Not Connected";
		Debug.Log("Lost the lobby connection");
		Application.Quit();
	}
	
	#endregion		
	
	#region uLink
	
	void uLink_OnServerUninitialized()
	{
		Lobby.Disconnect();
		Application.Quit();
	}
	
	void uLobby_OnConnected()
	{
		connectionStatus = "Connected to the lobby";
		Debug.Log(connectionStatus);
		DeregisterActiveMatchserver();
	}
    
    private float timerToRestart;
    private float restartTime;
    
    //-------------------------RPCs-------------------------------
	
    [RPC]
    private void MatchMakingStarted(long serverID, string matchPassword)
    {
		connectionStatus = "Match " + serverID + " starting";
		GetComponent<GameServer>().SetMatchStart(connectionStatus);
 	}
	
	// Notify server that we are accepting connections now
	public void DeregisterActiveMatchserver()
	{
		Lobby.RPC("DeregisterActiveMatchserver", Lobby.lobby, serverIp, serverPort);
	}
	

	public void ConfirmMatchSpend(string accountID)
	{
		Lobby.RPC("ConfirmMatchSpend", Lobby.lobby, accountID);
	}
	
	public void SaveMatchResult(string match_result, int eloBlue, int eloRed)
	{
		Lobby.RPC("SaveMatchResult", Lobby.lobby, match_result, eloBlue, eloRed);
		GetComponent<GameServer>().SetPostMatchResults(match_result);
		// With the default restartTime of 0, the process quits on the next Update that runs.
		timerToRestart = Time.time + restartTime;
	}
	
	[RPC]
	private void TotalPlayersConnecting(int total, int blueElo, int redElo)
	{
		GetComponent<GameServer>().SetTotalPlayers(total, blueElo, redElo);
	}	
		
	#endregion
}
