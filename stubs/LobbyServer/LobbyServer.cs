// Stand-in for the game's lobby server: the lobby with its modules, and the listener that answers the
// game's lobby RPCs (add them here as [RPC] methods).
using System;
using UnityEngine;
using uLobby;

public class LobbyServer : MonoBehaviour
{
	public int port = 6999;
	public string host = string.Empty;

	int clients, servers;

	void Awake()
	{
		string[] args = Environment.GetCommandLineArgs();
		for (int i = 1; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			if (args[i] == "--host") host = args[i + 1];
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
	}

	/// <summary>
	/// Answers a client's LobbyClient.SyncLobbyStatus: clients in the lobby, in a match, servers available, active.
	/// </summary>
	[RPC]
	void UpdateLobbyStatus(LobbyMessageInfo info)
	{
		Lobby.RPC("SyncLobbyStatus", info.sender, clients, 0, servers, 0);
	}
}
