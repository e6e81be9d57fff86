/*
 * Makes this process either the lobby, which listens through a ServerTransport, or a server or
 * client connected to it through a SocketTransport. All state lives in one LobbyContext created by
 * the first Initialize; each Initialize or reset closes the transports, empties both
 * peer/connection maps and restarts the three modules. HandleUpdateMessage drains the transport
 * inbox on the frame loop, runs the connect handshake and turns User packets into RPC calls on
 * modules or listener components. Outgoing RPCs are wrapped in a ResourceSync and sent only to
 * peers found in peerConnections.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace uLobby
{
	public static class Lobby
	{
		public delegate void OnLobbyInitializedHandler();
		public static event OnLobbyInitializedHandler OnLobbyInitialized
		{
			add { _onLobbyInitialized += value; }
			remove { _onLobbyInitialized -= value; }
		}

		public delegate void OnConnectedHandler();
		public static event OnConnectedHandler OnConnected
		{
			add { _onConnected += value; }
			remove { _onConnected -= value; }
		}

		public delegate void OnFailedToConnectHandler(LobbyConnectionError error);
		public static event OnFailedToConnectHandler OnFailedToConnect
		{
			add { _onFailedToConnect += value; }
			remove { _onFailedToConnect -= value; }
		}

		public delegate void OnDisconnectedHandler();
		public static event OnDisconnectedHandler OnDisconnected
		{
			add { _onDisconnected += value; }
			remove { _onDisconnected -= value; }
		}

		public delegate void OnPeerConnectedHandler(LobbyPeer peer);
		public static event OnPeerConnectedHandler OnPeerConnected
		{
			add { _onPeerConnected += value; }
			remove { _onPeerConnected -= value; }
		}

		public delegate void OnPeerDisconnectedHandler(LobbyPeer peer);
		public static event OnPeerDisconnectedHandler OnPeerDisconnected
		{
			add { _onPeerDisconnected += value; }
			remove { _onPeerDisconnected -= value; }
		}

		/// <summary>
		/// Null until the first Initialize, then kept; resets empty its maps and module list but
		/// leave the listener set in place.
		/// </summary>
		private static LobbyContext _context;
		private static OnLobbyInitializedHandler _onLobbyInitialized;
		private static OnConnectedHandler _onConnected;
		private static OnFailedToConnectHandler _onFailedToConnect;
		private static OnDisconnectedHandler _onDisconnected;
		private static OnPeerConnectedHandler _onPeerConnected;
		private static OnPeerDisconnectedHandler _onPeerDisconnected;

		/// <summary>
		/// On the lobby, peer and lobby refer to the same object, numbered 0; on a server or client
		/// they come from the ConnectResponse.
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

		/// <summary>
		/// Runs this process as the lobby, listening on the port of the host (empty: loopback).
		/// </summary>
		public static void InitializeLobby(int port, string host = "")
		{
			// Initialize resets any earlier session before the new listener is created.
			Initialize();
			_context.session = new ServerTransport();
			try
			{
				_context.session.Listen(host, port);
			}
			catch (System.Net.Sockets.SocketException e)
			{
				LogError("Cannot listen on port " + port + ": " + e.Message);
				// The failure path resets everything again and reports CreateSocketOrThreadFailure
				// to events and listeners.
				HandleConnectFailedMessage(LobbyConnectionError.CreateSocketOrThreadFailure);
				return;
			}
			// The lobby numbers itself 0; each connecting peer receives ++lastPlayer, so numbering
			// starts at 1.
			peer = lobby = new LobbyPeer(LobbyPeerType.Lobby, 0, _context.session.endpoint);
			peerType = LobbyPeerType.Lobby;
			isLobby = isConnected = true;
			LogInfo("Lobby initialized on ", lobby.endpoint);
			if (_onLobbyInitialized != null)
				_onLobbyInitialized();
		}

		public static void ConnectAsServer(string host, int port) { Connect(LobbyPeerType.Server, host, port); }
		public static void ConnectAsClient(string host, int port) { Connect(LobbyPeerType.Client, host, port); }

		/// <summary>
		/// Only starts the transport; peerType stays Connecting until HandleUpdateMessage processes
		/// the ConnectResponse, and sourceType is sent to the lobby once the socket reports
		/// ConnectionEstablished.
		/// </summary>
		static void Connect(LobbyPeerType type, string host, int port)
		{
			Initialize();
			_context.sourceType = type;
			peerType = LobbyPeerType.Connecting;
			_context.account = new SocketTransport();
			_context.account.Connect(host, port);
		}

		public static void Disconnect()
		{
			// The guard keeps OnDisconnected from firing before any Initialize or a second time
			// after a reset.
			if (_context != null && peerType != LobbyPeerType.Disconnected)
				HandleDisconnectedMessage("Disconnected");
		}

		public static void AddListener(MonoBehaviour component)
		{
			// Initialize runs only when no context exists, because calling it again would reset a
			// live connection.
			if (_context == null)
				Initialize();
			_context.handler.Add(component);
		}

		public static void RPC(string rpcName, IList<LobbyPeer> targets, params object[] args)
		{
			DoRPC(rpcName, ResourceSync.SyncKind.Listener, targets, args);
		}

		public static void RPC(string rpcName, LobbyPeer target, params object[] args)
		{
			DoRPC(rpcName, ResourceSync.SyncKind.Listener, target, args);
		}

		/// <summary>
		/// These internal variants address traffic by ResourceSync.SyncKind rather than by RPC
		/// name.
		/// </summary>
		// args holds the name, then the array of arguments.
		internal static void SendRPCToPeers(ResourceSync.SyncKind kind, IList<LobbyPeer> targets, object[] args) { DoRPC((string)args[0], kind, targets, (object[])args[1]); }
		internal static void SendRPCToPeer(ResourceSync.SyncKind kind, LobbyPeer target, object[] args) { DoRPC((string)args[0], kind, target, (object[])args[1]); }
		/// <summary>
		/// Each target gets its own ResourceSync; a target that is not connected is warned about
		/// and skipped without affecting the others.
		/// </summary>
		static void DoRPC(string rpcName, ResourceSync.SyncKind kind, IEnumerable<LobbyPeer> peers, object[] args)
		{
			foreach (LobbyPeer target in peers)
				DoRPC(rpcName, kind, target, args);
		}
		static void DoRPC(string rpcName, ResourceSync.SyncKind kind, LobbyPeer target, object[] args)
		{
			WriteRPC(new ResourceSync { kind = kind, rpcName = rpcName, args = args }, target);
		}
		static void WriteRPC(ResourceSync sync, LobbyPeer peer)
		{
			Connection connection;
			// A server or client maps only the lobby, so its RPCs can reach only the lobby; the
			// lobby maps every connected peer.
			if (_context == null || peer == null || !_context.peerConnections.TryGetValue(peer, out connection))
			{
				LogWarning("RPC " + sync.rpcName + " to a peer that is not connected");
				return;
			}
			// PacketType.User tells the receiving HandleUpdateMessage to read the payload back as
			// a ResourceSync.
			var writer = new PacketWriter(PacketType.User);
			sync.Write(writer.stream);
			writer.Send(connection);
		}

		/// <summary>
		/// The client peers connected to this lobby.
		/// </summary>
		internal static List<LobbyPeer> clients
		{
			// Builds a new list on each call from the current keys.
			get { return _context.peerConnections.Keys.Where(p => p.type == LobbyPeerType.Client).ToList(); }
		}

		internal static void StartService(ILobbyModule service)
		{
			// The module is listed before Start runs; StopService stops it first and then unlists
			// it.
			_context.services.Add(service);
			service.Start();
		}
		internal static void StopService(ILobbyModule service)
		{
			service.Stop();
			_context.services.Remove(service);
		}
		internal static void Initialize()
		{
			if (_context == null)
			{
				// The two maps are kept as mirror images so a peer can be found from its
				// connection and the reverse.
				_context = new LobbyContext { peerConnections = new Dictionary<LobbyPeer, Connection>(), connectionPeers = new Dictionary<Connection, LobbyPeer>(), resolver = new MethodRegistry(), handler = new SubscriptionSet(), services = new List<ILobbyModule>() };
				// Codecs are registered only when the context is first created, never on later
				// Initialize calls.
				LobbyPeer.RegisterMessages();
			}
			// Master is the MonoBehaviour that Request coroutines run on;
			// LobbyPeer.RequestOrRespond passes it to each new Request.
			Master = InternalHelper.EnsureInstance();
			// Every Initialize stops running modules and starts fresh ones; for ServerRegistry
			// this begins a new, empty server list.
			ResetLobby();
			StartService(new ServerRegistry());
			StartService(new AccountManager());
			StartService(new FriendListManager());
		}
		internal static void ResetLobby()
		{
			if (_context.session != null)
				_context.session.Close();
			if (_context.account != null)
				_context.account.Close();
			_context.session = null;
			_context.account = null;
			_context.peerConnections.Clear();
			_context.connectionPeers.Clear();
			// A copy is iterated because StopService removes each module from the list.
			foreach (ILobbyModule service in _context.services.ToArray())
				StopService(service);
			peer = lobby = null;
			peerType = LobbyPeerType.Disconnected;
			isConnected = isLobby = isServer = isClient = false;
		}
		internal static void Shutdown() { }
		/// <summary>
		/// Handles, on the frame loop, what the transport's threads have read.
		/// </summary>
		internal static void HandleUpdateMessage()
		{
			IncomingMessage message;
			// The lobby reads from its listening session, a server or client from its outbound
			// transport.
			SocketTransport transport = _context == null ? null : (SocketTransport)_context.session ?? _context.account;
			// The transport is checked against the current one on each pass because a Disconnect
			// or Error message calls ResetLobby, which closes and clears the transports; the loop
			// then stops instead of draining a closed inbox.
			while (transport != null && transport == ((SocketTransport)_context.session ?? _context.account) && transport.inbox.TryDequeue(out message))
			{
				try
				{
					LobbyPeer sender;
					if (message.packetType == PacketType.User)
					{
						// User packets from a connection that is not in connectionPeers are
						// dropped, and continue skips the switch for all User packets.
						if (_context.connectionPeers.TryGetValue(message.connection, out sender))
							HandleSyncMessage(ResourceSync.Read(message.stream, sender));
						continue;
					}
					switch (message.messageType)
					{
						// Server or client side: once the socket is up, the peer announces its own
						// type to the lobby as one byte.
						case MessageType.ConnectionEstablished:
							var writer = new PacketWriter(MessageType.Connect);
							writer.stream.Write((byte)_context.sourceType);
							writer.Send(message.connection);
							break;
						// Lobby side: that byte becomes the type of the new peer; targetType is
						// held only until NetworkHandleConnectedMessage reads it.
						case MessageType.Connect:
							_context.targetType = (LobbyPeerType)message.stream.Read<byte>();
							NetworkHandleConnectedMessage(message.connection, message.connection.endpoint, new PacketWriter(MessageType.ConnectResponse));
							break;
						// Server or client side: reads its own numbered peer first and then the
						// lobby, the order NetworkHandleConnectedMessage writes them, and maps
						// only the lobby's connection.
						case MessageType.ConnectResponse:
							peer = message.stream.Read<LobbyPeer>();
							lobby = message.stream.Read<LobbyPeer>();
							_context.peerConnections.Add(lobby, message.connection);
							_context.connectionPeers.Add(message.connection, lobby);
							HandleConnectedMessage();
							break;
						// An Error at any stage resets the whole session and reports
						// ConnectionFailed.
						case MessageType.Error:
							HandleConnectFailedMessage(LobbyConnectionError.ConnectionFailed);
							break;
						case MessageType.Disconnect:
							// The lobby drops just the peer on that connection, while a server or
							// client that loses its only connection resets completely.
							if (isLobby)
								NetworkHandleDisconnectedMessage(message.connection, message.connection.endpoint, "connection closed");
							else
								HandleDisconnectedMessage("Connection to the lobby closed");
							break;
					}
				}
				catch (Exception e)
				{
					// The exception is caught per message, so one bad message is logged and
					// draining continues with the next.
					LogError("Bad message: " + e);
				}
			}
		}
		static void NetworkHandleInfoMessage(PacketWriter writer, Connection socket, System.Net.IPEndPoint endpoint, IncomingMessage message, bool isUnconnectedMessage) { }
		static void NetworkHandleConnectedMessage(Connection socket, System.Net.IPEndPoint endpoint, string reason) { }
		static void NetworkHandleConnectedMessage(Connection socket, System.Net.IPEndPoint endpoint, PacketWriter writer)
		{
			// ResetLobby never clears lastPlayer, so numbering continues across resets; for
			// example, the first two peers get 1 and 2, and the next peer after a restart gets 3.
			var remote = new LobbyPeer(_context.targetType, ++_context.lastPlayer, endpoint);
			writer.stream.Write(remote);
			writer.stream.Write(lobby);
			writer.Send(socket);
			// The peer is mapped only after its ConnectResponse has been sent.
			HandlePeerConnectedMessage(remote, socket);
		}
		static void NetworkHandleDisconnectedMessage(Connection socket, System.Net.IPEndPoint endpoint, string reason)
		{
			LobbyPeer remote;
			// A connection that was never mapped produces no event.
			if (_context.connectionPeers.TryGetValue(socket, out remote))
				HandlePeerDisconnectedMessage(remote, socket);
		}
		static void HandleConnectFailedMessage(LobbyConnectionError lobbyConnectionError)
		{
			// The reset runs before any handler, so handlers already see the disconnected state.
			ResetLobby();
			LogWarning("Failed to connect to the lobby: " + lobbyConnectionError);
			if (_onFailedToConnect != null)
				_onFailedToConnect(lobbyConnectionError);
			_context.handler.Send("uLobby_OnFailedToConnect", lobbyConnectionError);
		}
		static void HandlePeerConnectedMessage(LobbyPeer peer, Connection socket)
		{
			// Dictionary.Add throws on a duplicate peer or connection; HandleUpdateMessage catches
			// that and logs it as a bad message.
			_context.peerConnections.Add(peer, socket);
			_context.connectionPeers.Add(socket, peer);
			LogInfo("Peer connected: ", peer.type + " " + peer.endpoint);
			if (_onPeerConnected != null)
				_onPeerConnected(peer);
		}
		static void HandlePeerConnectedMessage(LobbyPeer peer, Connection socket, string reason) { }
		static void HandleConnectedMessage()
		{
			// The role comes from the type chosen in Connect, not from the peer the lobby sent
			// back.
			peerType = _context.sourceType;
			isServer = peerType == LobbyPeerType.Server;
			isClient = peerType == LobbyPeerType.Client;
			isConnected = true;
			LogInfo("Connected to the lobby as ", peerType);
			if (_onConnected != null)
				_onConnected();
			_context.handler.Send("uLobby_OnConnected");
		}
		static void HandleDisconnectedMessage(string reason)
		{
			ResetLobby();
			LogInfo("Disconnected: ", reason);
			if (_onDisconnected != null)
				_onDisconnected();
			_context.handler.Send("uLobby_OnDisconnected");
		}
		/// <summary>
		/// Module RPCs go to the _RPC handlers of the running modules, the others to the listeners.
		/// </summary>
		static void HandleSyncMessage(ResourceSync sync)
		{
			bool handled = false;
			// Module RPCs are looked up as "_RPC" plus the name on each module type, so a sync
			// named "OnServerAdded" reaches ServerRegistry._RPCOnServerAdded.
			if (sync.kind == ResourceSync.SyncKind.Module)
				foreach (ILobbyModule service in _context.services.ToArray())
					handled |= _context.resolver.Invoke(service.GetType(), "_RPC" + sync.rpcName, sync.args, sync.sender);
			else
				foreach (MonoBehaviour listener in _context.handler.live)
					handled |= _context.resolver.Invoke(listener, sync.rpcName, sync.args, sync.sender);
			if (!handled)
				LogWarning("No receiver for RPC " + sync.rpcName);
		}
		static void HandleRestartMessage() { }
		static void HandlePeerDisconnectedMessage(LobbyPeer peer, Connection socket)
		{
			// Both maps are cleared first; then Lobby's own subscribers, such as ServerRegistry,
			// run before LobbyPeer.s_onPeerDisconnected.
			_context.peerConnections.Remove(peer);
			_context.connectionPeers.Remove(socket);
			LogInfo("Peer disconnected: ", peer.type + " " + peer.endpoint);
			if (_onPeerDisconnected != null)
				_onPeerDisconnected(peer);
			if (LobbyPeer.s_onPeerDisconnected != null)
				LobbyPeer.s_onPeerDisconnected(peer);
		}
		static void HandlePeerDisconnectedMessage(LobbyPeer peer) { }
		static void HandleBadMessage() { }
		static void ResetNetworkState() { }
		static void LogError(string message) { Log.Error(LogFlags.Lobby, message); }
		static void LogWarning(string message) { Log.Warning(LogFlags.Lobby, message); }
		static void LogInfo(string message, object arg) { Log.Info(LogFlags.Lobby, message, arg); }

		/// <summary>
		/// session is the lobby's listener and account is the outbound transport of a server or
		/// client; ResetLobby closes both and clears them to null.
		/// </summary>
		private sealed class LobbyContext
		{
			public ServerTransport session;
			public SocketTransport account;
			public bool isInitialized;
			public bool isShuttingDown;
			public string rpcName;
			public int retryCount;
			public uint lastPlayer;
			public LobbyPeer sourcePeer;
			public LobbyPeer targetPeer;
			public LobbyPeerType sourceType;
			public LobbyPeerType targetType;
			public Dictionary<LobbyPeer, Connection> peerConnections;
			public Dictionary<Connection, LobbyPeer> connectionPeers;
			public List<object> pendingArgs;
			public MethodRegistry resolver;
			public SubscriptionSet handler;
			public List<ILobbyModule> services;
		}
	}
}
