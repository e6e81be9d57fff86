using System.Collections.Generic;
using UnityEngine;

namespace uLobby
{
	/// <summary>
	/// The shared server list. Events and state are static, and the module hooks appear only
	/// through the explicit ILobbyModule implementation.
	/// </summary>
	public class ServerRegistry : ILobbyModule
	{
		public delegate void OnServerAddedHandler(ServerInfo server);
		public static event OnServerAddedHandler OnServerAdded
		{
			add {  }
			remove {  }
		}

		public delegate void OnServerRemovedHandler(ServerInfo server);
		public static event OnServerRemovedHandler OnServerRemoved
		{
			add {  }
			remove {  }
		}

		public delegate void OnServerDataUpdatedHandler(ServerInfo server);
		public static event OnServerDataUpdatedHandler OnServerDataUpdated
		{
			add {  }
			remove {  }
		}

		static ServerListState _state;
		static OnServerAddedHandler _onServerAdded;
		static OnServerRemovedHandler _onServerRemoved;
		static OnServerDataUpdatedHandler _onServerDataUpdated;

		void ILobbyModule.Start() { }
		void ILobbyModule.Stop() { }
		static void AddService() { }
		static void RemoveService() { }

		/// <summary>
		/// data is a params array. With no values it is empty, not null.
		/// </summary>
		public static void AddServer(string ipAddress, int port, params object[] data) { }
		public static void AddServer(int port, params object[] data) { }
		static void _AddServer(string ipAddress, int port, object[] data) { }
		public static void RemoveServer() { }
		public static void UpdateServerData(params object[] data) { }

		/// <summary>
		/// These RPC handlers receive data as byte[], while the public calls take object[]. The
		/// values travel already serialized.
		/// </summary>
		[RPC] protected static void _RPCServerRegistryAddServer(string ipAddress, int port, byte[] data, LobbyMessageInfo info) { }
		[RPC] protected static void _RPCServerRegistryAddServerDefaultAddress(int port, byte[] data, LobbyMessageInfo info) { }
		/// <summary>
		/// Called with a single ServerInfo, so the receiver adds just one entry rather than
		/// rebuilding the list.
		/// </summary>
		[RPC] protected static void _RPCOnServerAdded(ServerInfo server) { }
		[RPC] protected static void _RPCServerRegistryRemoveServer(LobbyMessageInfo messageInfo) { }
		[RPC] protected static void _RPCOnServerRemoved(ServerInfo server) { }
		[RPC] protected static void _RPCServerRegistryUpdateServerData(byte[] data, LobbyMessageInfo info) { }
		/// <summary>
		/// The server is addressed by its position in the list. The local list must match the
		/// sender's order, or the update lands on the wrong entry.
		/// </summary>
		[RPC] protected static void _RPCOnServerDataUpdated(int serverIndex, byte[] data) { }
		/// <summary>
		/// Peer connect and disconnect callbacks from Lobby keep the list in line with the peers
		/// actually present.
		/// </summary>
		static void Lobby_OnPeerDisconnected(LobbyPeer peer) { }

		[RPC]
		protected static void _RPCOnServerListUpdated(ServerInfo[] servers, bool dummy)
		{
		}

		static void Lobby_OnPeerConnected(LobbyPeer peer) { }

		static void LogInfo(string message) { }

		/// <summary>
		/// The list is held in a nested object so all of the registry's state is reached through
		/// one static field.
		/// </summary>
		private sealed class ServerListState
		{
			public List<ServerInfo> servers;
		}

		/// <summary>
		/// Calls for the lobby side. Each names the peer explicitly and takes data that is already
		/// serialized.
		/// </summary>
		public static class Master
		{
			public static void AddServer(LobbyPeer peer, string ipAddress, int port, byte[] data) { }

			public static void RemoveServer(LobbyPeer peer) { }

			public static void UpdateServerData(LobbyPeer peer, byte[] data) { }
		}
	}
}
