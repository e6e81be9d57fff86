/*
 * Keeps a server list in which the lobby's copy is authoritative and each client holds a mirror.
 * Servers call AddServer, RemoveServer or UpdateServerData; on the lobby these arrive as _RPC
 * handlers that call into Master, which updates _state and broadcasts OnServerAdded,
 * OnServerRemoved or OnServerDataUpdated to every client as module RPCs. Lobby.HandleSyncMessage
 * adds the "_RPC" prefix, so these broadcasts land in the matching _RPCOn handlers on clients. A
 * newly connected client receives the whole list, and a disconnecting server peer is removed
 * automatically.
 */
using System.Collections.Generic;
using System.Net;
using UnityEngine;

namespace uLobby
{
	public class ServerRegistry : ILobbyModule
	{
		public delegate void OnServerAddedHandler(ServerInfo server);
		public static event OnServerAddedHandler OnServerAdded
		{
			add { _onServerAdded += value; }
			remove { _onServerAdded -= value; }
		}

		public delegate void OnServerRemovedHandler(ServerInfo server);
		public static event OnServerRemovedHandler OnServerRemoved
		{
			add { _onServerRemoved += value; }
			remove { _onServerRemoved -= value; }
		}

		public delegate void OnServerDataUpdatedHandler(ServerInfo server);
		public static event OnServerDataUpdatedHandler OnServerDataUpdated
		{
			add { _onServerDataUpdated += value; }
			remove { _onServerDataUpdated -= value; }
		}

		static ServerListState _state;
		static OnServerAddedHandler _onServerAdded;
		static OnServerRemovedHandler _onServerRemoved;
		static OnServerDataUpdatedHandler _onServerDataUpdated;

		/// <summary>
		/// Lobby.StartService and StopService call these; Lobby.Initialize does so on every start.
		/// </summary>
		void ILobbyModule.Start() { AddService(); }
		void ILobbyModule.Stop() { RemoveService(); }
		static void AddService()
		{
			// Each start creates a new empty list, so a restart forgets every registered server.
			_state = new ServerListState { servers = new List<ServerInfo>() };
			Lobby.OnPeerConnected += Lobby_OnPeerConnected;
			Lobby.OnPeerDisconnected += Lobby_OnPeerDisconnected;
		}
		static void RemoveService()
		{
			Lobby.OnPeerConnected -= Lobby_OnPeerConnected;
			Lobby.OnPeerDisconnected -= Lobby_OnPeerDisconnected;
		}

		public static void AddServer(string ipAddress, int port, params object[] data) { _AddServer(ipAddress, port, data); }
		public static void AddServer(int port, params object[] data) { _AddServer(null, port, data); }
		static void _AddServer(string ipAddress, int port, object[] data)
		{
			// With no address given, the lobby later uses the address it sees on the sender's own
			// connection.
			if (ipAddress == null)
				LobbyMessage.Invoke(_state, "ServerRegistryAddServerDefaultAddress", port, Identity.Create(data));
			else
				LobbyMessage.Invoke(_state, "ServerRegistryAddServer", ipAddress, port, Identity.Create(data));
		}
		public static void RemoveServer() { LobbyMessage.Invoke(_state, "ServerRegistryRemoveServer"); }
		public static void UpdateServerData(params object[] data) { LobbyMessage.Invoke(_state, "ServerRegistryUpdateServerData", Identity.Create(data)); }

		[RPC] protected static void _RPCServerRegistryAddServer(string ipAddress, int port, byte[] data, LobbyMessageInfo info) { Master.AddServer(info.sender, ipAddress, port, data); }
		/// <summary>
		/// The default address is the sender's endpoint IP, combined with the port the server gave.
		/// </summary>
		[RPC] protected static void _RPCServerRegistryAddServerDefaultAddress(int port, byte[] data, LobbyMessageInfo info) { Master.AddServer(info.sender, info.sender.endpoint.Address.ToString(), port, data); }
		[RPC] protected static void _RPCOnServerAdded(ServerInfo server)
		{
			_state.servers.Add(server);
			if (_onServerAdded != null)
				_onServerAdded(server);
		}
		[RPC] protected static void _RPCServerRegistryRemoveServer(LobbyMessageInfo messageInfo) { Master.RemoveServer(messageInfo.sender); }
		[RPC] protected static void _RPCOnServerRemoved(ServerInfo server)
		{
			// The received ServerInfo is a newly decoded object, so the local entry is found by
			// its peer number instead of by reference.
			server = _state.servers.Find(s => s.peer.player == server.peer.player);
			_state.servers.Remove(server);
			if (_onServerRemoved != null)
				_onServerRemoved(server);
		}
		[RPC] protected static void _RPCServerRegistryUpdateServerData(byte[] data, LobbyMessageInfo info) { Master.UpdateServerData(info.sender, data); }
		/// <summary>
		/// The index refers to the lobby's list; this relies on the client's list having the same
		/// order, which holds when it was seeded by OnServerListUpdated and then changed by the
		/// same adds and removes.
		/// </summary>
		[RPC] protected static void _RPCOnServerDataUpdated(int serverIndex, byte[] data)
		{
			_state.servers[serverIndex].rawData = data;
			if (_onServerDataUpdated != null)
				_onServerDataUpdated(_state.servers[serverIndex]);
		}
		static void Lobby_OnPeerDisconnected(LobbyPeer peer)
		{
			// Only server peers have entries; a disconnecting client changes nothing here.
			if (peer.type == LobbyPeerType.Server)
				Master.RemoveServer(peer);
		}

		[RPC]
		protected static void _RPCOnServerListUpdated(ServerInfo[] servers, bool dummy)
		{
			// The incoming list replaces the local one, and OnServerAdded fires once for each
			// entry.
			_state.servers.Clear();
			foreach (ServerInfo server in servers)
				_RPCOnServerAdded(server);
		}

		static void Lobby_OnPeerConnected(LobbyPeer peer)
		{
			// A new client receives a snapshot of the whole list; the true argument is ignored by
			// the receiver.
			if (peer.type == LobbyPeerType.Client)
				LobbyMessage.InvokeFor(peer, _state, "OnServerListUpdated", _state.servers.ToArray(), true);
		}

		static void LogInfo(string message) { Log.Info(LogFlags.ServerRegistry, message); }

		static void ToClients(string name, params object[] args)
		{
			// Every client connected at that moment receives the update; servers do not.
			Lobby.SendRPCToPeers(ResourceSync.SyncKind.Module, Lobby.clients, new object[] { name, args });
		}

		private sealed class ServerListState
		{
			public List<ServerInfo> servers;
		}

		public static class Master
		{
			/// <summary>
			/// IPAddress.Parse throws FormatException on a malformed address, before anything is
			/// added.
			/// </summary>
			public static void AddServer(LobbyPeer peer, string ipAddress, int port, byte[] data)
			{
				var server = new ServerInfo(peer, new IPEndPoint(IPAddress.Parse(ipAddress), port), data);
				_state.servers.Add(server);
				LogInfo("Server added: " + server.endpoint);
				ToClients("OnServerAdded", server);
			}

			public static void RemoveServer(LobbyPeer peer)
			{
				// Peers are matched by reference, which works on the lobby because it reuses the
				// same LobbyPeer objects it stores in its connection map.
				ServerInfo server = _state.servers.Find(s => s.peer == peer);
				if (server == null)
					return;
				_state.servers.Remove(server);
				LogInfo("Server removed: " + server.endpoint);
				ToClients("OnServerRemoved", server);
			}

			public static void UpdateServerData(LobbyPeer peer, byte[] data)
			{
				// A peer with no registered server is ignored.
				int index = _state.servers.FindIndex(s => s.peer == peer);
				if (index < 0)
					return;
				_state.servers[index].rawData = data;
				ToClients("OnServerDataUpdated", index, data);
			}
		}
	}
}
