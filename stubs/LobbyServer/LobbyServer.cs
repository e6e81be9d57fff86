// Stand-in for the game's lobby server: the lobby with its modules, and the listener that answers the
// game's lobby RPCs (add them here as [RPC] methods).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using uLobby;

public class LobbyServer : MonoBehaviour
{
	public int port = 6999;
	public string host = string.Empty;
	public int minimalVersion = 1;
	public int playersPerMatch = 10;
	public int freeHero = 0;
	public int crystalPrice = 10;
	public int maxPlayersPerTeam = 5;

	int clients, servers;
	long lastMatch;

	// A new account: expired subscription, no free matches.
	class GameAccount { public string internalID, accountID; public int type, elo = 1000, freeMatches; public DateTime expire = DateTime.UtcNow.Date.AddDays(-1); }
	class Match { public long id; public List<LobbyPeer> players = new List<LobbyPeer>(); public Dictionary<LobbyPeer, int> team = new Dictionary<LobbyPeer, int>(), hero = new Dictionary<LobbyPeer, int>(); public HashSet<LobbyPeer> ready = new HashSet<LobbyPeer>(); public List<string> invited; public MatchServer server; }
	class MatchServer { public LobbyPeer peer; public string host; public int port; public Match match; }

	readonly Dictionary<string, GameAccount> accounts = new Dictionary<string, GameAccount>();
	readonly Dictionary<LobbyPeer, GameAccount> loggedIn = new Dictionary<LobbyPeer, GameAccount>();
	readonly List<Match> matches = new List<Match>();
	readonly List<MatchServer> gameServers = new List<MatchServer>();

	void Awake()
	{
		string[] args = Environment.GetCommandLineArgs();
		for (int i = 1; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			if (args[i] == "--host") host = args[i + 1];
			if (args[i] == "--minimalVersion") minimalVersion = int.Parse(args[i + 1]);
			if (args[i] == "--playersPerMatch") playersPerMatch = int.Parse(args[i + 1]);
		}
		Log.minLevel = LogLevel.Info;
		Lobby.AddListener(this);
		Lobby.OnPeerConnected += peer => Count(peer, 1);
		Lobby.OnPeerDisconnected += peer => Count(peer, -1);
		Lobby.InitializeLobby(port, host);
	}

	void Count(LobbyPeer peer, int change)
	{
		if (peer.type == LobbyPeerType.Client) clients += change;
		if (peer.type == LobbyPeerType.Server) servers += change;
		if (change > 0) return;
		Leave(peer);
		loggedIn.Remove(peer);
		MatchServer server = gameServers.Find(s => s.peer == peer);
		if (server == null) return;
		gameServers.Remove(server);
		if (server.match == null) return;
		ToMatch(server.match, "GameServerWasDisconnected");
		matches.Remove(server.match);
	}

	GameAccount Find(string accountID) { return accounts.Values.FirstOrDefault(a => a.accountID == accountID); }
	string Name(LobbyPeer peer) { return loggedIn[peer].accountID; }
	Match MatchOf(LobbyPeer peer) { return matches.Find(m => m.players.Contains(peer)); }
	void ToMatch(Match match, string rpc, params object[] args) { Lobby.RPC(rpc, match.players, args); }
	object[] Status() { return new object[] { clients, matches.Sum(m => m.players.Count), gameServers.Count(s => s.match == null), gameServers.Count(s => s.match != null) }; }
	int Elo(Match match, int team) { return (int)match.players.Where(p => match.team[p] == team).Select(p => loggedIn[p].elo).DefaultIfEmpty(0).Average(); }

	/// <summary>
	/// Answers a client's LobbyClient.SyncLobbyStatus: clients in the lobby, in a match, servers available, active.
	/// </summary>
	[RPC]
	void UpdateLobbyStatus(LobbyMessageInfo info)
	{
		Lobby.RPC("SyncLobbyStatus", info.sender, Status());
	}

	[RPC]
	void ValidateClient(string accountID, LobbyMessageInfo info)
	{
		GameAccount account = Find(accountID);
		if (account == null)
		{
			account = new GameAccount { internalID = Guid.NewGuid().ToString(), type = accountID == "" ? 0 : accountID.StartsWith("gc_") ? 2 : accountID.StartsWith("of_") ? 3 : 1 };
			account.accountID = accountID == "" ? account.internalID : accountID;
			accounts[account.internalID] = account;
		}
		Lobby.RPC("ValidationInfo", info.sender, new object[] { account.accountID, minimalVersion, DateTime.UtcNow, account.expire, freeHero, crystalPrice, account.freeMatches, account.elo }.Concat(Status()).ToArray());
	}

	[RPC]
	void Login(string accountID, LobbyMessageInfo info)
	{
		loggedIn[info.sender] = Find(accountID);
		Lobby.RPC("LoginOK", info.sender);
	}

	[RPC]
	void PlayNow(LobbyMessageInfo info)
	{
		if (MatchOf(info.sender) != null) return;
		Match match = matches.Find(m => m.server == null && m.players.Count < playersPerMatch && m.invited != null && m.invited.Contains(Name(info.sender)))
			?? matches.Find(m => m.server == null && m.players.Count < playersPerMatch && m.invited == null);
		if (match == null) matches.Add(match = new Match { id = ++lastMatch });
		Join(match, info.sender);
	}

	void Join(Match match, LobbyPeer peer)
	{
		match.players.Add(peer);
		match.team[peer] = 0;
		Lobby.RPC("EnteringMatchAccessSequence", peer, match.id);
		foreach (LobbyPeer p in match.players)
		{
			if (p != peer) Lobby.RPC("NewClientAddedToMatch", p, Name(peer), 0f, 120f, 60f, "", 0);
			Lobby.RPC("NewClientAddedToMatch", peer, Name(p), 0f, 120f, 60f, "", 0);
			if (match.team[p] != 0) Lobby.RPC(match.team[p] == 2 ? "BlueTeamMember" : "RedTeamMember", peer, Name(p));
			if (match.hero.ContainsKey(p)) Lobby.RPC("HeroSelected", peer, Name(p), match.hero[p]);
		}
	}

	void Leave(LobbyPeer peer)
	{
		Match match = MatchOf(peer);
		if (match == null) return;
		match.players.Remove(peer);
		match.team.Remove(peer);
		match.hero.Remove(peer);
		match.ready.Remove(peer);
		ToMatch(match, "ClientRemovedFromMatch", Name(peer));
		if (match.players.Count == 0 && match.server == null) matches.Remove(match);
	}

	[RPC]
	void CancelQueue(LobbyMessageInfo info)
	{
		Leave(info.sender);
		Lobby.RPC("ConfirmQueueCancel", info.sender);
	}

	// team is LobbyClient.TeamMember: 1 red, 2 blue.
	[RPC]
	void JoinTeam(int team, LobbyMessageInfo info)
	{
		Match match = MatchOf(info.sender);
		if (match == null) return;
		if (match.team.Count(t => t.Key != info.sender && t.Value == team) >= maxPlayersPerTeam) { Lobby.RPC("TeamFull", info.sender); return; }
		match.team[info.sender] = team;
		match.hero.Remove(info.sender);
		match.ready.Remove(info.sender);
		ToMatch(match, team == 2 ? "BlueTeamMember" : "RedTeamMember", Name(info.sender));
	}

	[RPC]
	void SelectHero(int hero, LobbyMessageInfo info)
	{
		Match match = MatchOf(info.sender);
		if (match == null || match.team[info.sender] == 0) return;
		if (match.hero.Any(h => h.Key != info.sender && h.Value == hero && match.team[h.Key] == match.team[info.sender])) { Lobby.RPC("HeroNotAvailableInTeam", info.sender, hero); return; }
		match.hero[info.sender] = hero;
		ToMatch(match, "HeroSelected", Name(info.sender), hero);
	}

	[RPC]
	void SetReady(LobbyMessageInfo info)
	{
		Match match = MatchOf(info.sender);
		if (match == null || !match.hero.ContainsKey(info.sender)) return;
		match.ready.Add(info.sender);
		if (match.ready.Count < playersPerMatch || match.server != null) return;
		MatchServer server = gameServers.Find(s => s.match == null);
		if (server == null) { ToMatch(match, "NoFreeServerAvailable"); matches.Remove(match); return; }
		server.match = match;
		match.server = server;
		string password = Guid.NewGuid().ToString("N");
		Lobby.RPC("MatchMakingStarted", server.peer, match.id, password);
		Lobby.RPC("TotalPlayersConnecting", server.peer, match.players.Count, Elo(match, 2), Elo(match, 1));
		ToMatch(match, "ConnectToGameServer", server.host, server.port, password);
	}

	[RPC]
	void InviteGroup(string invites, LobbyMessageInfo info)
	{
		var match = new Match { id = ++lastMatch, invited = invites.Split(',').ToList() };
		matches.Add(match);
		Join(match, info.sender);
		Lobby.RPC("FormGroupMatchStarted", info.sender);
		foreach (KeyValuePair<LobbyPeer, GameAccount> client in loggedIn)
			if (client.Key != info.sender && match.invited.Contains(client.Value.accountID)) Lobby.RPC("InvitedMatchServerFound", client.Key);
	}

	// A game server accepting connections (again) is free for the next match.
	[RPC]
	void DeregisterActiveMatchserver(string ip, int port, LobbyMessageInfo info)
	{
		MatchServer server = gameServers.Find(s => s.peer == info.sender);
		if (server == null) gameServers.Add(server = new MatchServer { peer = info.sender });
		server.host = ip != "" ? ip : info.sender.endpoint.Address.ToString();
		server.port = port;
		if (server.match != null) matches.Remove(server.match);
		server.match = null;
		Debug.Log("Game server available at " + server.host + ":" + port);
	}

	[RPC]
	void ConfirmMatchSpend(string accountID, LobbyMessageInfo info)
	{
		GameAccount account = Find(accountID);
		if (account != null && account.expire <= DateTime.UtcNow && account.freeMatches > 0) account.freeMatches--;
		Debug.Log("Match spend confirmed for " + accountID);
	}

	[RPC]
	void SaveMatchResult(string result, int eloBlue, int eloRed, LobbyMessageInfo info)
	{
		Match match = gameServers.Find(s => s.peer == info.sender)?.match;
		if (match == null) return;
		foreach (LobbyPeer p in match.players)
			if (loggedIn.ContainsKey(p)) loggedIn[p].elo = match.team[p] == 2 ? eloBlue : eloRed;
		var stream = new uGameDB.BitStream(true);
		stream.Write(result);
		new uGameDB.Bucket("MatchResults").Set(match.id.ToString(), stream);
		Debug.Log("Match " + match.id + " result saved: " + result);
	}

	[RPC]
	void GetAccountList(LobbyMessageInfo info)
	{
		Lobby.RPC("AccountList", info.sender, accounts.Keys.ToArray(), 0);
	}

	[RPC]
	void GetAccountData(string internalAccountID, LobbyMessageInfo info)
	{
		GameAccount account;
		if (accounts.TryGetValue(internalAccountID, out account))
			Lobby.RPC("AccountData", info.sender, account.internalID, account.accountID, account.type, account.elo);
	}

	[RPC]
	void WriteAccount(string internalAccountID, string accountID, int accountType, int eloRating, LobbyMessageInfo info)
	{
		GameAccount account;
		if (!accounts.TryGetValue(internalAccountID, out account)) accounts[internalAccountID] = account = new GameAccount { internalID = internalAccountID };
		account.accountID = accountID;
		account.type = accountType;
		account.elo = eloRating;
		Lobby.RPC("WroteAccount", info.sender);
	}

	[RPC]
	void DeleteAccount(string internalAccountID, LobbyMessageInfo info)
	{
		accounts.Remove(internalAccountID);
		Lobby.RPC("AccountDeleted", info.sender, internalAccountID);
	}
}
