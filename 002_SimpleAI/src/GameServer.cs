using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// LEGENDARY_GAME_SERVER is 1 &lt;&lt; 30 = 1073741824, the 2^30 bit the summary gives to
/// end-of-match stats.
/// </summary>
public class GameServer : uLink.MonoBehaviour
{
	/// <summary>
	/// 2^31 emergent or debug messages
	/// 2^30 end of the match stats
	/// 2^29 details of the match each 1-2 minutes
	/// </summary>
	public const uLink.NetworkLogFlags LEGENDARY_GAME_SERVER = (uLink.NetworkLogFlags)(1 << 30);

	// Server Info	
	public string gameName = "TheLegendaryHeroesTest";
	/// <summary>
	/// Same default as LobbyClient.gameServerPort (7777).
	/// </summary>
	public int port = 7777;
	/// <summary>
	/// Ten is two teams of five, the per-team size LobbyClient uses for maxPlayersPerTeam.
	/// </summary>
	public int maxConnections = 10;
	public float simulatedChanceOfPacketLoss = 0;
	public float latencyAddition = 0;
	public string SpawnTag = "";
	
	public GameObject[] proxyPrefab;
	public GameObject[] ownerPrefab;
	public GameObject[] creatorPrefab;
	public ChatServer chat = null;
	private string level = null;
	private string team = null;
	
	public int connectedBluePlayers = 0;
	public int connectedRedPlayers = 0;
	
    // game 
    private int eloBlue = -1;
    /// <summary>
    /// Both ratings start at -1, so an unset value can be told apart from a real rating of zero.
    /// </summary>
    private int eloRed = -1;
	private int totalConnectedPlayers = 0;	
	
	/// <summary>
	/// This is a list of pairs rather than a dictionary, so duplicate keys are not rejected and
	/// every lookup scans the whole list.
	/// </summary>
	private List<KeyValuePair<NetAttributesController,string>> playerReferences = new List<KeyValuePair<NetAttributesController, string>>();
	
	private int totalPlayersToConnect = 0;
	private bool match_started = false;
	
	private int spawnedBlue = 0;
	private int spawnedRed = 0;
		
	private string match_info = "";
	private string connections_info = "";
    
    // instance methods
    public void SetTotalPlayers(int total, int eloBlue, int eloRed)
    {
    }
    
    private void StartMatch()
    {
	}
    
    private void Disconnect()
    {
	}
    
    private void CheckTeamDisconnection()
    {
    }

    public void CheckTotalPlayers( int blue, int red )
    {
    }

	// Update is called once per frame
	void Update()
	{
	}
	
	// Use this for initialization
	void Awake () {
	}
	
	/// <summary>
	/// Static, so it can log without a GameServer instance.
	/// </summary>
	public static void LogInfo(string msg)
	{
	}
	// Server Only
	void uLink_OnServerInitialized()
	{
	}
	
	// Server Only
	void uLink_OnPlayerApproval(uLink.NetworkPlayerApproval approval)
	{
	}

    // Server Only
    void uLink_OnPlayerConnected(uLink.NetworkPlayer player)
    {
	}    
	
	/// <summary>
	/// Cycles through the players that have already spawned, updates their references and notifies lobby if all players are connected
	/// </summary>
	private void UpdatePlayerReferences()
	{
	}
	/// <summary>
	/// Write-only: there is no getter, so callers can assign Match_Info but never read it back.
	/// </summary>
	public string Match_Info{
      set {
		}
	}
	
	/// <summary>
	/// Sets the match start, is called by the lobby
	/// </summary>
	public void SetMatchStart(string start_info)
	{
	}
	
	/// <summary>
	/// Sets the post match results, is called by the lobby
	/// </summary>
	public void SetPostMatchResults(string post_info)
	{
	}
	
	// Disconnection
	void uLink_OnPlayerDisconnected(uLink.NetworkPlayer player)
	{
	}
}
