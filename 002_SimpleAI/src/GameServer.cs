/*
 * Runs the match server. Awake opens a uLink server, and approval caps total and per-team
 * connections. Each connecting player gets a hero at a team spawn point and is counted. The lobby
 * supplies the expected player count through SetTotalPlayers, and CheckTotalPlayers starts the
 * match when enough players are connected, whichever of the two arrives last. When a player
 * leaves, the team counts drop, and after the start the server disconnects once either team is
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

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
	public int port = 7777;
	public int maxConnections = 10;
	public float simulatedChanceOfPacketLoss = 0;
	public float latencyAddition = 0;
	public string SpawnTag = "";
	
	/// <summary>
	/// These arrays are indexed by the hero number from each player's login data, so each needs an
	/// entry for every hero value a client can send.
	/// </summary>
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
    private int eloRed = -1;
	private int totalConnectedPlayers = 0;	
	
	/// <summary>
	/// Pairs each spawned player's NetAttributesController with the player name from login data.
	/// Entries are added on connect and not removed here, so the loops check for a null Key.
	/// </summary>
	private List<KeyValuePair<NetAttributesController,string>> playerReferences = new List<KeyValuePair<NetAttributesController, string>>();
	
	/// <summary>
	/// Stays zero until SetTotalPlayers runs, and while it is zero the match cannot start.
	/// </summary>
	private int totalPlayersToConnect = 0;
	private bool match_started = false;
	
	private int spawnedBlue = 0;
	private int spawnedRed = 0;
		
	private string match_info = "";
	private string connections_info = "";
    
    // instance methods
    public void SetTotalPlayers(int total, int eloBlue, int eloRed)
    {
		totalPlayersToConnect = total;
		this.eloBlue = eloBlue;
		this.eloRed = eloRed;
		LogInfo("Waiting for " + total + " players (elo blue " + eloBlue + ", red " + eloRed + ")");
		// Checking here covers players who connected before the lobby sent the total.
		CheckTotalPlayers(connectedBluePlayers, connectedRedPlayers);
    }
    
    private void StartMatch()
    {
		match_started = true;
		LogInfo("Match started with " + totalConnectedPlayers + " players");
		NetAIStats stats = (NetAIStats)FindObjectOfType(typeof(NetAIStats));
		if (stats != null)
			stats.OnStartMatch();
		NetSpawnMinion spawner = (NetSpawnMinion)FindObjectOfType(typeof(NetSpawnMinion));
		if (spawner != null)
			spawner.OnStartMatch();
		foreach (KeyValuePair<NetAttributesController, string> reference in playerReferences)
			if (reference.Key != null)
				reference.Key.networkView.RPC("AllCharSpawned", uLink.RPCMode.Server);
	}
    
    private void Disconnect()
    {
		LogInfo("Closing the match");
		uLink.Network.Disconnect();
	}
    
    private void CheckTeamDisconnection()
    {
		// Only checked after the start, because before it an empty team just means players are
		// still arriving. If both teams are empty, the log names Blue.
		if (match_started && (connectedBluePlayers == 0 || connectedRedPlayers == 0))
		{
			LogInfo((connectedBluePlayers == 0 ? "Blue" : "Red") + " team left the match");
			Disconnect();
		}
    }

    public void CheckTotalPlayers( int blue, int red )
    {
		// Example: with a total of 4, two blue and two red players start the match, while three
		// players keep waiting. The started flag prevents a second start.
		if (!match_started && totalPlayersToConnect > 0 && blue + red >= totalPlayersToConnect)
			StartMatch();
    }

	// Update is called once per frame
	void Update()
	{
		// The summary is logged only when it changes, not every frame.
		string info = "Players: blue " + connectedBluePlayers + ", red " + connectedRedPlayers + ", " + totalConnectedPlayers + " of " + totalPlayersToConnect;
		if (info != connections_info)
		{
			connections_info = info;
			LogInfo(connections_info);
		}
	}
	
	// Use this for initialization
	void Awake () {
		uLink.NetworkConnectionError error = uLink.Network.InitializeServer(maxConnections, port);
		if (error != uLink.NetworkConnectionError.NoError)
			LogInfo("Could not start " + gameName + " on port " + port + ": " + error);
	}
	
	public static void LogInfo(string msg)
	{
		Debug.Log("GameServer: " + msg);
	}
	// Server Only
	void uLink_OnServerInitialized()
	{
		LogInfo(gameName + " initialized on port " + port);
	}
	
	// Server Only
	void uLink_OnPlayerApproval(uLink.NetworkPlayerApproval approval)
	{
		// Login data order is name, team, hero, skin. The name is read and discarded here to reach
		// the team.
		approval.loginData.ReadString();
		team = approval.loginData.ReadString();
		// Any team string other than Blue is counted as red.
		int inTeam = team == LobbyClient.TeamMember.Blue.ToString() ? connectedBluePlayers : connectedRedPlayers;
		// The per-team cap is half of maxConnections using integer division. With 10, a sixth
		// player on one team is denied; with 9, the fifth is.
		if (totalConnectedPlayers >= maxConnections || inTeam >= maxConnections / 2)
			approval.Deny(uLink.NetworkConnectionError.TooManyConnectedPlayers);
		else
			approval.Approve();
	}

    // Server Only
    void uLink_OnPlayerConnected(uLink.NetworkPlayer player)
    {
		uLink.BitStream loginData = player.loginData;
		string playerName = loginData.ReadString();
		team = loginData.ReadString();
		int hero = loginData.ReadInt32();
		int skin = loginData.ReadInt32();
		bool blue = team == LobbyClient.TeamMember.Blue.ToString();
		
		Vector3 position = Vector3.zero;
		Quaternion rotation = Quaternion.identity;
		GameObject[] spawns = GameObject.FindGameObjectsWithTag(SpawnTag + team);
		// Post-increment hands out 0, 1, 2… for each team. Taking this modulo spawns.Length cycles
		// through the points, so with 3 points the fourth blue player reuses the first.
		int spawned = blue ? spawnedBlue++ : spawnedRed++;
		// With no tagged spawn points, the hero appears at the origin with no rotation.
		if (spawns.Length > 0)
		{
			position = spawns[spawned % spawns.Length].transform.position;
			rotation = spawns[spawned % spawns.Length].transform.rotation;
		}
		// The trailing name, team and skin become the instantiation data, which the player scripts
		// read back in that order.
		GameObject go = uLink.Network.Instantiate(player, proxyPrefab[hero], ownerPrefab[hero], creatorPrefab[hero], position, rotation, 0, playerName, team, skin);
		
		if (blue)
			connectedBluePlayers++;
		else
			connectedRedPlayers++;
		totalConnectedPlayers++;
		playerReferences.Add(new KeyValuePair<NetAttributesController, string>(go.GetComponent<NetAttributesController>(), playerName));
		LogInfo(playerName + " joined the " + team + " team as " + (HeroType)hero);
		UpdatePlayerReferences();
	}    
	
	/// <summary>
	/// Cycles through the players that have already spawned, updates their references and notifies lobby if all players are connected
	/// </summary>
	private void UpdatePlayerReferences()
	{
		// Each time a player joins, sends the match index and account ID to every player again,
		// then tries to start the match.
		for (int i = 0; i < playerReferences.Count; i++)
		{
			playerReferences[i].Key.SetMatchIndex(playerReferences[i].Key.matchIndex);
			playerReferences[i].Key.SetAccountID(playerReferences[i].Value);
		}
		CheckTotalPlayers(connectedBluePlayers, connectedRedPlayers);
	}
	public string Match_Info{
      set {
			match_info = value;
			LogInfo(match_info);
		}
	}
	
	/// <summary>
	/// Sets the match start, is called by the lobby
	/// </summary>
	public void SetMatchStart(string start_info)
	{
		Match_Info = start_info;
	}
	
	/// <summary>
	/// Sets the post match results, is called by the lobby
	/// </summary>
	public void SetPostMatchResults(string post_info)
	{
		Match_Info = post_info;
	}
	
	// Disconnection
	void uLink_OnPlayerDisconnected(uLink.NetworkPlayer player)
	{
		foreach (KeyValuePair<NetAttributesController, string> reference in playerReferences)
			if (reference.Key != null && reference.Key.networkView.owner == player)
			{
				// Only a CONNECTED status changes to LOST_CONNECTION; any other status is left as
				// it is.
				if (reference.Key.connection_status == NetAttributesController.Connection_Status.CONNECTED)
					reference.Key.connection_status = NetAttributesController.Connection_Status.LOST_CONNECTION;
				LogInfo(reference.Value + " left the match");
			}
		// The team comes from the leaving player's own login data, because the shared team field
		// holds only the last value read.
		uLink.BitStream loginData = player.loginData;
		loginData.ReadString();
		if (loginData.ReadString() == LobbyClient.TeamMember.Blue.ToString())
			connectedBluePlayers--;
		else
			connectedRedPlayers--;
		totalConnectedPlayers--;
		CheckTeamDisconnection();
	}
}
