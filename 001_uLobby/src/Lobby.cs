using UnityEngine;
using System.Collections.Generic;
using System.Net;

namespace uLobby
{
	/// <summary>
	/// Static entry point for the lobby connection. All state is static, so there is one connection
	/// per process.
	/// </summary>
	public static class Lobby
	{
		public delegate void OnLobbyInitializedHandler();
		public static event OnLobbyInitializedHandler OnLobbyInitialized
		{
			add {  }
			remove {  }
		}

		public delegate void OnConnectedHandler();
		public static event OnConnectedHandler OnConnected
		{
			add {  }
			remove {  }
		}

		public delegate void OnFailedToConnectHandler(LobbyConnectionError error);
		public static event OnFailedToConnectHandler OnFailedToConnect
		{
			add {  }
			remove {  }
		}

		public delegate void OnDisconnectedHandler();
		public static event OnDisconnectedHandler OnDisconnected
		{
			add {  }
			remove {  }
		}

		public delegate void OnPeerConnectedHandler(LobbyPeer peer);
		public static event OnPeerConnectedHandler OnPeerConnected
		{
			add {  }
			remove {  }
		}

		public delegate void OnPeerDisconnectedHandler(LobbyPeer peer);
		public static event OnPeerDisconnectedHandler OnPeerDisconnected
		{
			add {  }
			remove {  }
		}

		/// <summary>
		/// Per-connection state is kept together in one LobbyContext instead of in separate static
		/// fields.
		/// </summary>
		private static LobbyContext _context;
		private static OnLobbyInitializedHandler _onLobbyInitialized;
		private static OnConnectedHandler _onConnected;
		private static OnFailedToConnectHandler _onFailedToConnect;
		private static OnDisconnectedHandler _onDisconnected;
		private static OnPeerConnectedHandler _onPeerConnected;
		private static OnPeerDisconnectedHandler _onPeerDisconnected;

		/// <summary>
		/// peer is this process's own identity. lobby is the peer it reaches the lobby through.
		/// </summary>
		public static LobbyPeer peer { get; private set; }
		public static LobbyPeer lobby { get; private set; }
		public static LobbyPeerType peerType { get; private set; }
		public static bool isConnected { get; private set; }
		public static bool isConnectedToDatabase { get; private set; }

		public static bool isLobby { get; private set; }
		public static bool isServer { get; private set; }
		public static bool isClient { get; private set; }

		internal static bool isRunningAsServer { get { return isLobby; } }

		internal static MonoBehaviour Master { get; private set; }

		public static void Disconnect()
		{
		}

		public static void AddListener(MonoBehaviour component) { }

		/// <summary>
		/// args is a params array. A call with no extra arguments passes an empty array, not null.
		/// </summary>
		public static void RPC(string rpcName, IList<LobbyPeer> targets, params object[] args)
		{
		}

		/// <summary>
		/// Single-target form of the call above.
		/// </summary>
		public static void RPC(string rpcName, LobbyPeer target, params object[] args)
		{
		}

		/// <summary>
		/// These internal variants address traffic by ResourceSync.SyncKind rather than by RPC
		/// name.
		/// </summary>
		internal static void SendRPCToPeers(ResourceSync.SyncKind kind, IList<LobbyPeer> targets, object[] args) { }
		internal static void SendRPCToPeer(ResourceSync.SyncKind kind, LobbyPeer target, object[] args) { }
		/// <summary>
		/// Takes any IEnumerable, so callers may pass a list or a lazily built sequence.
		/// </summary>
		static void DoRPC(string rpcName, ResourceSync.SyncKind kind, IEnumerable<LobbyPeer> peers, object[] args) { }
		static void DoRPC(string rpcName, ResourceSync.SyncKind kind, LobbyPeer target, object[] args) { }
		static void WriteRPC(ResourceSync sync, LobbyPeer peer) { }

		internal static void StartService(ILobbyModule service) { }
		internal static void StopService(ILobbyModule service) { }
		internal static void Initialize() { }
		internal static void ResetLobby() { }
		internal static void Shutdown() { }
		static void HandleUpdateMessage() { }
		static void NetworkHandleInfoMessage(PacketWriter writer, Connection socket, System.Net.IPEndPoint endpoint, IncomingMessage message, bool isUnconnectedMessage) { }
		/// <summary>
		/// One overload carries a reason string and the other a PacketWriter.
		/// </summary>
		static void NetworkHandleConnectedMessage(Connection socket, System.Net.IPEndPoint endpoint, string reason) { }
		static void NetworkHandleConnectedMessage(Connection socket, System.Net.IPEndPoint endpoint, PacketWriter writer) { }
		static void NetworkHandleDisconnectedMessage(Connection socket, System.Net.IPEndPoint endpoint, string reason) { }
		static void HandleConnectFailedMessage(LobbyConnectionError lobbyConnectionError) { }
		/// <summary>
		/// The overload with a reason string is the one that can report why.
		/// </summary>
		static void HandlePeerConnectedMessage(LobbyPeer peer, Connection socket) { }
		static void HandlePeerConnectedMessage(LobbyPeer peer, Connection socket, string reason) { }
		static void HandleConnectedMessage() { }
		static void HandleDisconnectedMessage(string reason) { }
		static void HandleSyncMessage(ResourceSync sync) { }
		static void HandleRestartMessage() { }
		static void HandlePeerDisconnectedMessage(LobbyPeer peer, Connection socket) { }
		static void HandlePeerDisconnectedMessage(LobbyPeer peer) { }
		static void HandleBadMessage() { }
		static void ResetNetworkState() { }
		static void LogError(string message) { }
		static void LogWarning(string message) { }
		static void LogInfo(string message, object arg) { }

		/// <summary>
		/// Mutable state for one lobby session, grouped so it can be handled as a unit.
		/// </summary>
		private sealed class LobbyContext
		{
			public ServerTransport session;
			public SocketTransport account;
			public bool isInitialized;
			public bool isShuttingDown;
			public string rpcName;
			public int retryCount;
			public LobbyPeer sourcePeer;
			public LobbyPeer targetPeer;
			public LobbyPeerType sourceType;
			public LobbyPeerType targetType;
			/// <summary>
			/// These two maps are inverse views of one relation and must be changed together.
			/// Dictionary.Add throws ArgumentException on a duplicate key, so adding the same peer
			/// or connection twice fails.
			/// </summary>
			public Dictionary<LobbyPeer, Connection> peerConnections;
			public Dictionary<Connection, LobbyPeer> connectionPeers;
			/// <summary>
			/// Holds arguments as object, so value types are boxed.
			/// </summary>
			public List<object> pendingArgs;
			public MethodRegistry resolver;
			public SubscriptionSet handler;
			public List<ILobbyModule> services;
		}
	}
}
