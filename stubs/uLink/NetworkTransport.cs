// Stand-in for uLink's transport: server, clients and the messages between them over TCP.
// Frames are read on one thread per socket and handled on the frame loop (Engine.BeforeUpdate).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace uLink
{
	public static partial class Network
	{
		enum Msg : byte { Login, Welcome, Refuse, Instantiate, Destroy, RPC, State, Bye }

		class Peer
		{
			public int id;
			public TcpClient tcp;
			public BitStream loginData;
			public IPEndPoint endpoint;
			public void Send(byte[] data)
			{
				try { lock (this) { var w = new BinaryWriter(tcp.GetStream()); w.Write(data.Length); w.Write(data); w.Flush(); } }
				catch (Exception) { tcp.Close(); }
			}
		}

		class Record { public int view; public byte[] message; }

		static readonly Dictionary<int, NetworkView> views = new Dictionary<int, NetworkView>();
		static readonly Dictionary<int, Peer> peers = new Dictionary<int, Peer>();
		static readonly ConcurrentQueue<(Peer peer, byte[] data)> inbox = new ConcurrentQueue<(Peer, byte[])>();
		static readonly List<Record> buffered = new List<Record>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static TcpListener listener;
		static Peer server;
		static int nextPlayer, nextView, generation;
		static double timeOffset, nextSend;

		public static NetworkPeerType peerType { get; private set; }
		public static NetworkPlayer player { get; private set; } = NetworkPlayer.unassigned;
		public static bool isServer => peerType == NetworkPeerType.Server;
		public static bool isClient => peerType == NetworkPeerType.Client;
		/// <summary>Seconds since the server started, the same on the server and its clients.</summary>
		public static double time => clock.Elapsed.TotalSeconds + timeOffset;
		public static float sendRate = 15;

		static Network()
		{
			Engine.BeforeUpdate += Pump;
			Engine.OnReset += Close;
		}

		internal static BitStream LoginDataOf(NetworkPlayer p) { BitStream b = PeerOf(p)?.loginData; return b == null ? null : new BitStream(b.GetDataByteArray()); }
		static Peer PeerOf(NetworkPlayer p) => isServer ? (peers.TryGetValue(p.id, out Peer peer) ? peer : null) : p.isServer ? server : null;
		internal static NetworkView FindView(NetworkViewID id) => views.TryGetValue(id.id, out NetworkView v) ? v : null;
		/// <summary>View IDs below this are the scene's own (set on a scene object's view before it wakes).</summary>
		public const int FirstAllocatedViewID = 1000;
		internal static void Register(NetworkView v) => views[v.viewID.id] = v;
		internal static void Forget(NetworkView v) { if (views.TryGetValue(v.viewID.id, out NetworkView known) && known == v) views.Remove(v.viewID.id); }

		static void Broadcast(string message, object arg = null)
		{
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		static byte[] Pack(Msg kind, params object[] values)
		{
			var s = new BitStream();
			s.Write((byte)kind);
			foreach (object v in values) s.WriteObject(v.GetType(), v);
			return s.GetDataByteArray();
		}

		static void Read(Peer peer, int gen)
		{
			try
			{
				var r = new BinaryReader(peer.tcp.GetStream());
				while (true)
				{
					int n = r.ReadInt32();
					byte[] data = r.ReadBytes(n);
					if (data.Length < n) throw new EndOfStreamException();
					if (gen == generation) inbox.Enqueue((peer, data));
				}
			}
			catch (Exception) { if (gen == generation) inbox.Enqueue((peer, null)); }
		}

		static void Start(Peer peer)
		{
			int gen = generation;
			new Thread(() => Read(peer, gen)) { IsBackground = true }.Start();
		}

		public static NetworkConnectionError InitializeServer(int maxConnections, int listenPort)
		{
			// maxConnections is ignored, so this stub never refuses a login for a full server.
			if (peerType != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			try
			{
				listener = new TcpListener(IPAddress.Any, listenPort);
				listener.Start();
			}
			catch (SocketException) { listener = null; return NetworkConnectionError.CreateSocketOrThreadFailure; }
			peerType = NetworkPeerType.Server;
			player = NetworkPlayer.server;
			nextPlayer = 1; nextView = FirstAllocatedViewID; timeOffset = -clock.Elapsed.TotalSeconds; nextSend = 0;
			TcpListener l = listener;
			int gen = generation;
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient c = l.AcceptTcpClient();
						c.NoDelay = true;
						Start(new Peer { tcp = c });
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
			inbox.Enqueue((null, Pack(Msg.Welcome)));
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string host, int remotePort, string password = "", params object[] loginData)
		{
			if (peerType != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			peerType = NetworkPeerType.Connecting;
			var login = new BitStream();
			foreach (object o in loginData) login.WriteObject(o.GetType(), o);
			// This stub connects over TCP, while uLink runs its traffic over UDP.
			var peer = new Peer { tcp = new TcpClient { NoDelay = true } };
			server = peer;
			int gen = generation;
			new Thread(() =>
			{
				try { peer.tcp.Connect(host, remotePort); peer.endpoint = (IPEndPoint)peer.tcp.Client.RemoteEndPoint; }
				catch (Exception) { if (gen == generation) inbox.Enqueue((peer, Pack(Msg.Refuse, (int)NetworkConnectionError.ConnectionFailed))); return; }
				peer.Send(Pack(Msg.Login, password ?? "", login));
				Read(peer, gen);
			}) { IsBackground = true }.Start();
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			if (peerType == NetworkPeerType.Disconnected) return;
			bool wasServer = isServer, wasConnected = isClient;
			foreach (Peer p in peers.Values.Append(server).Where(p => p != null)) { p.Send(Pack(Msg.Bye)); p.tcp.Close(); }
			Close();
			if (wasServer) Broadcast("uLink_OnServerUninitialized");
			else if (wasConnected) Broadcast("uLink_OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification)
		{
			if (!isServer || !peers.TryGetValue(target.id, out Peer p)) return;
			if (sendDisconnectionNotification) p.Send(Pack(Msg.Bye));
			p.tcp.Close();
		}

		/// <summary>Ends every connection and forgets the world's network state.</summary>
		static void Close()
		{
			generation++;
			listener?.Stop();
			listener = null;
			foreach (Peer p in peers.Values) p.tcp.Close();
			server?.tcp.Close();
			server = null;
			peers.Clear(); views.Clear(); buffered.Clear();
			while (inbox.TryDequeue(out _)) { }
			peerType = NetworkPeerType.Disconnected;
			player = NetworkPlayer.unassigned;
			timeOffset = 0;
		}

		// ---- Instantiate and Destroy ----

		public static GameObject Instantiate(NetworkPlayer owner, GameObject proxyPrefab, GameObject ownerPrefab, GameObject creatorPrefab, Vector3 position, Quaternion rotation, int group, params object[] initialData)
			=> Instantiate(owner, proxyPrefab.name, ownerPrefab.name, creatorPrefab.name, position, rotation, group, initialData);

		/// <summary>The server makes the creator copy; each client is sent the prefab names and makes the owner or the proxy copy.</summary>
		public static GameObject Instantiate(NetworkPlayer owner, string proxyPrefab, string ownerPrefab, string creatorPrefab, Vector3 position, Quaternion rotation, int group, params object[] initialData)
		{
			// The group argument is not used by this stub.
			if (!isServer) { UnityEngine.Debug.LogError("Network.Instantiate: only the server instantiates"); return null; }
			var data = new BitStream();
			foreach (object o in initialData) data.WriteObject(o.GetType(), o);
			int id = nextView;
			byte[] message = Pack(Msg.Instantiate, id, owner, proxyPrefab, ownerPrefab, creatorPrefab, position, rotation, data);
			buffered.Add(new Record { view = id, message = message });
			foreach (Peer p in peers.Values) p.Send(message);
			return Make(id, owner, creatorPrefab, position, rotation, data);
		}

		static GameObject Make(int id, NetworkPlayer owner, string prefab, Vector3 position, Quaternion rotation, BitStream data)
		{
			var template = Resources.Load(prefab) as GameObject;
			if (template == null) { UnityEngine.Debug.LogError("Network.Instantiate: no prefab named " + prefab); return null; }
			var go = (GameObject)UnityEngine.Object.Instantiate(template, position, rotation);
			NetworkView[] all = go.GetComponentsInChildren<NetworkView>(true);
			foreach (NetworkView v in all)
			{
				v.viewID = new NetworkViewID(id++);
				v.owner = owner;
				v.initialData = new BitStream(data.GetDataByteArray());
				Register(v);
			}
			nextView = Math.Max(nextView, id);
			go.SetActive(true);
			foreach (NetworkView v in all) v.SendMessage("uLink_OnNetworkInstantiate", new NetworkMessageInfo { sender = NetworkPlayer.server, timestamp = time, networkView = v }, SendMessageOptions.DontRequireReceiver);
			return go;
		}

		public static void Destroy(GameObject go)
		{
			NetworkView v = go.GetComponent<NetworkView>();
			if (v != null) Destroy(v.viewID); else UnityEngine.Object.Destroy(go);
		}

		public static void Destroy(NetworkViewID id)
		{
			NetworkView v = FindView(id);
			if (v != null) UnityEngine.Object.Destroy(v.gameObject);
			if (isClient) { server.Send(Pack(Msg.Destroy, id.id)); return; }
			if (!isServer) return;
			buffered.RemoveAll(r => r.view >= id.id && r.view < id.id + (v == null ? 1 : v.GetComponentsInChildren<NetworkView>(true).Length));
			foreach (Peer p in peers.Values) p.Send(Pack(Msg.Destroy, id.id));
		}

		// ---- RPCs ----

		/// <summary>Who runs an RPC sent with a mode: the server and its clients, less the sender or the view's owner as the mode says.</summary>
		static IEnumerable<int> Recipients(RPCMode mode, int sender, int owner)
		{
			IEnumerable<int> all = peers.Keys.Append(0).Append(sender).Distinct();
			switch (mode)
			{
				case RPCMode.Server: return new[] { 0 };
				case RPCMode.Owner: return new[] { owner };
				case RPCMode.Others: case RPCMode.OthersBuffered: case RPCMode.Buffered: return all.Where(p => p != sender);
				case RPCMode.OthersExceptOwner: return all.Where(p => p != sender && p != owner);
				case RPCMode.AllExceptOwner: return all.Where(p => p != owner);
				default: return all;
			}
		}

		internal static void SendRPC(NetworkView view, string name, RPCMode mode, NetworkPlayer? target, object[] args)
		{
			if (!isServer && !isClient) { UnityEngine.Debug.LogError("RPC " + name + " sent while not connected"); return; }
			var a = new BitStream();
			a.Write(args.Length);
			foreach (object o in args) a.Write<object>(o);
			byte[] message = Pack(Msg.RPC, view.viewID.id, target?.id ?? -1, (int)mode, player.id, name, a);
			if (target == player) { Deliver(message); return; }
			if (!target.HasValue && Recipients(mode, player.id, view.owner.id).Contains(player.id)) Deliver(message);
			if (isClient) server.Send(message); else Route(message, 0);
		}

		/// <summary>Server: runs or forwards an RPC to its recipients other than its sender, and keeps it if buffered.</summary>
		static void Route(byte[] message, int from)
		{
			var s = new BitStream(message);
			s.ReadByte();
			int view = s.ReadInt32(), target = s.ReadInt32();
			var mode = (RPCMode)s.ReadInt32();
			if (s.ReadInt32() != from) return;
			IEnumerable<int> to = target >= 0 ? new[] { target } : Recipients(mode, from, FindView(new NetworkViewID(view))?.owner.id ?? 0).Where(p => p != from);
			foreach (int p in to.ToList())
				if (p == 0) Deliver(message);
				else if (peers.TryGetValue(p, out Peer peer)) peer.Send(message);
			if (target < 0 && (mode == RPCMode.Buffered || mode == RPCMode.OthersBuffered || mode == RPCMode.AllBuffered))
				buffered.Add(new Record { view = view, message = message });
		}

		static void Deliver(byte[] message)
		{
			var s = new BitStream(message);
			s.ReadByte();
			var id = new NetworkViewID(s.ReadInt32());
			s.ReadInt32(); s.ReadInt32();
			var sender = new NetworkPlayer(s.ReadInt32());
			string name = s.ReadString();
			// The timestamp given to the RPC is the time it is delivered here, not the time it was
			// sent as in uLink's NetworkMessageInfo.
			NetworkView v = FindView(id);
			if (v == null) UnityEngine.Debug.LogError("RPC " + name + " for unknown " + id);
			else Call(v, name, s.Read<BitStream>(), sender, time);
		}

		static void Call(NetworkView view, string name, BitStream args, NetworkPlayer sender, double timestamp)
		{
			object[] values = new object[args.ReadInt32()];
			for (int i = 0; i < values.Length; i++) values[i] = args.Read<object>();
			var info = new NetworkMessageInfo { sender = sender, timestamp = timestamp, networkView = view };
			bool any = false;
			foreach (UnityEngine.MonoBehaviour b in view.GetComponents<UnityEngine.MonoBehaviour>())
				for (Type t = b.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
				{
					MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.IsDefined(typeof(RPC), false)
						&& (x.GetParameters().Length == values.Length || (x.GetParameters().Length == values.Length + 1 && x.GetParameters()[values.Length].ParameterType == typeof(NetworkMessageInfo))));
					if (m == null) continue;
					ParameterInfo[] ps = m.GetParameters();
					object[] call = ps.Select((p, i) => i < values.Length ? Convert(values[i], p.ParameterType) : info).ToArray();
					try { m.Invoke(b, call); }
					catch (TargetInvocationException e) { UnityEngine.Debug.LogException(e.InnerException); }
					any = true;
					break;
				}
			if (!any) UnityEngine.Debug.LogError("RPC " + name + " has no receiver on " + view.name);
		}

		static object Convert(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			return t.IsEnum ? Enum.ToObject(t, v) : System.Convert.ChangeType(v, t);
		}

		// ---- State synchronisation ----

		static MethodInfo Serializer(Type t, string name)
			=> t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(BitStream), typeof(NetworkMessageInfo) }, null);

		/// <summary>Each observed script writes its own part, kept apart by the script's name, so a copy reads only the parts its scripts know.</summary>
		static void Serialize(NetworkView view, BitStream stream, bool forOwner, NetworkMessageInfo info)
		{
			IEnumerable<UnityEngine.Component> observed = view.observed != null ? new[] { view.observed } : view.GetComponents<UnityEngine.MonoBehaviour>();
			var parts = new Dictionary<string, BitStream>();
			while (stream.isReading && stream.bytesRemaining > 0) parts[stream.ReadString()] = stream.Read<BitStream>();
			foreach (UnityEngine.Component c in observed)
			{
				MethodInfo m = (forOwner ? Serializer(c.GetType(), "uLink_OnSerializeNetworkViewOwner") : null) ?? Serializer(c.GetType(), "uLink_OnSerializeNetworkView");
				if (m == null || (c is Behaviour b && !b.enabled) || (stream.isReading && !parts.ContainsKey(c.GetType().Name))) continue;
				BitStream part = stream.isWriting ? new BitStream() : parts[c.GetType().Name];
				try { m.Invoke(c, new object[] { part, info }); }
				catch (TargetInvocationException e) { UnityEngine.Debug.LogException(e.InnerException); }
				if (stream.isWriting) { stream.Write(c.GetType().Name); stream.Write(part); }
			}
		}

		static void SendStates()
		{
			var info = new NetworkMessageInfo { sender = player, timestamp = time };
			foreach (NetworkView v in views.Values.ToList())
			{
				// Every mode other than Off is sent the same way, as a whole state over the TCP
				// stream, unlike uLink, which sends Unreliable state unreliably and
				// delta-compresses ReliableDeltaCompressed.
				if (v == null || v.stateSynchronization == NetworkStateSynchronization.Off || !v.gameObject.activeInHierarchy) continue;
				info.networkView = v;
				byte[] proxy = null, owner = null;
				foreach (Peer p in peers.Values)
				{
					bool isOwner = v.owner.id == p.id;
					byte[] state = isOwner ? owner : proxy;
					if (state == null)
					{
						var s = new BitStream();
						Serialize(v, s, isOwner, info);
						state = Pack(Msg.State, v.viewID.id, info.timestamp, s);
						if (isOwner) owner = state; else proxy = state;
					}
					p.Send(state);
				}
			}
		}

		// ---- The frame loop's part ----

		static void Pump()
		{
			while (inbox.TryDequeue(out var m)) Handle(m.peer, m.data);
			if (isServer && time >= nextSend) { nextSend = time + 1 / sendRate; SendStates(); }
		}

		static void Handle(Peer peer, byte[] data)
		{
			if (data == null) { Lost(peer); return; }
			var s = new BitStream(data);
			var kind = (Msg)s.ReadByte();
			switch (kind)
			{
				case Msg.Welcome when peer == null:
					Broadcast("uLink_OnServerInitialized");
					break;
				case Msg.Login when isServer && peer.id == 0:
					// The password sent by Connect is read and dropped, so no password is ever
					// checked here, unlike uLink's incoming password.
					s.ReadString();
					peer.id = nextPlayer++;
					peer.loginData = s.Read<BitStream>();
					var approval = new NetworkPlayerApproval { player = new NetworkPlayer(peer.id), loginData = new BitStream(peer.loginData.GetDataByteArray()) };
					Broadcast("uLink_OnPlayerApproval", approval);
					if (approval.approved == false) { peer.Send(Pack(Msg.Refuse, (int)approval.denial)); peer.tcp.Close(); break; }
					peers[peer.id] = peer;
					peer.Send(Pack(Msg.Welcome, peer.id, time));
					foreach (Record r in buffered.ToList())
						peer.Send(r.message);
					Broadcast("uLink_OnPlayerConnected", approval.player);
					break;
				case Msg.Welcome when peer == server:
					player = new NetworkPlayer(s.ReadInt32());
					timeOffset = s.Read<double>() - clock.Elapsed.TotalSeconds;
					peerType = NetworkPeerType.Client;
					Broadcast("uLink_OnConnectedToServer", peer.endpoint);
					break;
				case Msg.Refuse when peer == server:
					Close();
					Broadcast("uLink_OnFailedToConnect", (NetworkConnectionError)s.ReadInt32());
					break;
				case Msg.Instantiate when isClient:
					int id = s.ReadInt32();
					var owner = s.Read<NetworkPlayer>();
					string proxyName = s.ReadString(), ownerName = s.ReadString();
					s.ReadString();
					Make(id, owner, owner == player ? ownerName : proxyName, s.ReadVector3(), s.ReadQuaternion(), s.Read<BitStream>());
					break;
				case Msg.Destroy:
					var viewID = new NetworkViewID(s.ReadInt32());
					if (isServer) Destroy(viewID);
					else if (FindView(viewID) != null) UnityEngine.Object.Destroy(FindView(viewID).gameObject);
					break;
				case Msg.RPC:
					if (isServer) Route(data, peer.id); else Deliver(data);
					break;
				case Msg.State when isClient:
					NetworkView sv = FindView(new NetworkViewID(s.ReadInt32()));
					double timestamp = s.Read<double>();
					if (sv != null) Serialize(sv, s.Read<BitStream>(), sv.isMine, new NetworkMessageInfo { sender = NetworkPlayer.server, timestamp = timestamp, networkView = sv });
					break;
				case Msg.Bye:
					Lost(peer, NetworkDisconnection.Disconnected);
					break;
			}
		}

		static void Lost(Peer peer, NetworkDisconnection how = NetworkDisconnection.LostConnection)
		{
			if (peer == null || peer.tcp == null) return;
			peer.tcp.Close();
			if (isServer && peers.ContainsKey(peer.id)) { Broadcast("uLink_OnPlayerDisconnected", new NetworkPlayer(peer.id)); peers.Remove(peer.id); }
			else if (peer == server && peerType == NetworkPeerType.Connecting) { Close(); Broadcast("uLink_OnFailedToConnect", NetworkConnectionError.ConnectionFailed); }
			else if (peer == server && isClient) { Close(); Broadcast("uLink_OnDisconnectedFromServer", how); }
		}
	}
}
