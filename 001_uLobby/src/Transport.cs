using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace uLobby
{
	/// <summary>
	/// One TCP connection. Packets are length-prefixed; a thread reads them into its transport's inbox.
	/// </summary>
	internal class Connection
	{
		readonly TcpClient client;
		readonly NetworkStream stream;
		internal readonly IPEndPoint endpoint;

		internal Connection(TcpClient client)
		{
			this.client = client;
			this.stream = client.GetStream();
			this.endpoint = (IPEndPoint)client.Client.RemoteEndPoint;
		}

		internal void Start(ConcurrentQueue<IncomingMessage> inbox)
		{
			new Thread(() =>
			{
				var reader = new BinaryReader(stream);
				try { while (true) inbox.Enqueue(new IncomingMessage(this, reader.ReadBytes(reader.ReadInt32()))); }
				catch (Exception) { }
				inbox.Enqueue(new IncomingMessage(this, MessageType.Disconnect));
			}) { IsBackground = true }.Start();
		}

		internal void Send(byte[] data)
		{
			try
			{
				lock (stream)
				{
					stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
					stream.Write(data, 0, data.Length);
				}
			}
			catch (Exception) { } // the reading thread reports the loss
		}

		internal void Close() { client.Close(); }
	}

	/// <summary>
	/// Builds one packet: its PacketType, then a MessageType for system packets.
	/// </summary>
	internal class PacketWriter
	{
		internal readonly uLink.BitStream stream = new uLink.BitStream(true);

		internal PacketWriter(PacketType type) { stream.Write((byte)type); }
		internal PacketWriter(MessageType type) : this(PacketType.System) { stream.Write((byte)type); }

		internal void Send(Connection connection) { connection.Send(stream.GetDataByteArray()); }
	}

	/// <summary>
	/// A packet read from a connection, or a connection event raised by the transport itself.
	/// </summary>
	internal class IncomingMessage
	{
		internal readonly Connection connection;
		internal readonly PacketType packetType = PacketType.System;
		internal readonly MessageType messageType;
		internal readonly uLink.BitStream stream;

		internal IncomingMessage(Connection connection, MessageType type)
		{
			this.connection = connection;
			this.messageType = type;
		}

		internal IncomingMessage(Connection connection, byte[] data)
		{
			this.connection = connection;
			this.stream = new uLink.BitStream(data);
			this.packetType = (PacketType)stream.Read<byte>();
			if (packetType == PacketType.System)
				this.messageType = (MessageType)stream.Read<byte>();
		}
	}

	/// <summary>
	/// The connecting side: one connection to the lobby, made on a thread.
	/// </summary>
	internal class SocketTransport
	{
		internal readonly ConcurrentQueue<IncomingMessage> inbox = new ConcurrentQueue<IncomingMessage>();
		protected readonly List<Connection> connections = new List<Connection>();

		/// <summary>
		/// An empty host means loopback.
		/// </summary>
		internal static IPAddress Address(string host)
		{
			return string.IsNullOrEmpty(host) ? IPAddress.Loopback : Dns.GetHostAddresses(host).First(a => a.AddressFamily == AddressFamily.InterNetwork);
		}

		internal void Connect(string host, int port)
		{
			new Thread(() =>
			{
				var client = new TcpClient();
				try { client.Connect(Address(host), port); }
				catch (Exception) { inbox.Enqueue(new IncomingMessage(null, MessageType.Error)); return; }
				Accepted(client, MessageType.ConnectionEstablished);
			}) { IsBackground = true }.Start();
		}

		protected void Accepted(TcpClient client, MessageType? type)
		{
			var connection = new Connection(client);
			lock (connections) connections.Add(connection);
			if (type != null)
				inbox.Enqueue(new IncomingMessage(connection, type.Value));
			connection.Start(inbox);
		}

		internal virtual void Close()
		{
			lock (connections) foreach (Connection c in connections) c.Close();
		}
	}

	/// <summary>
	/// The lobby side: listens and accepts connections on a thread.
	/// </summary>
	internal class ServerTransport : SocketTransport
	{
		TcpListener listener;
		internal IPEndPoint endpoint { get { return (IPEndPoint)listener.LocalEndpoint; } }

		internal void Listen(string host, int port)
		{
			listener = new TcpListener(Address(host), port);
			listener.Start();
			new Thread(() =>
			{
				try { while (true) Accepted(listener.AcceptTcpClient(), null); }
				catch (Exception) { }
			}) { IsBackground = true }.Start();
		}

		internal override void Close()
		{
			listener.Stop();
			base.Close();
		}
	}

	/// <summary>
	/// Finds RPC receivers by name and calls them with the arguments converted to their parameter types.
	/// </summary>
	internal class MethodRegistry
	{
		readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal bool Invoke(object target, string name, object[] args, LobbyPeer sender)
		{
			Type type = target as Type ?? target.GetType();
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault(x => x.Name == name);
			if (m == null)
				return false;

			ParameterInfo[] ps = m.GetParameters();
			var values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				values[i] = ps[i].ParameterType == typeof(LobbyMessageInfo) ? new LobbyMessageInfo(sender) : Convert(args[i], ps[i].ParameterType);
			m.Invoke(m.IsStatic ? null : target, values);
			return true;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsEnum) return Enum.ToObject(type, value);
			return System.Convert.ChangeType(value, type);
		}
	}

	/// <summary>
	/// The components given to Lobby.AddListener; they get the uLobby_ messages and the lobby RPCs.
	/// </summary>
	internal class SubscriptionSet
	{
		readonly List<MonoBehaviour> listeners = new List<MonoBehaviour>();

		internal void Add(MonoBehaviour component)
		{
			if (!listeners.Contains(component))
				listeners.Add(component);
		}

		internal MonoBehaviour[] live
		{
			get
			{
				listeners.RemoveAll(b => !b);
				return listeners.ToArray();
			}
		}

		/// <summary>
		/// The argument is passed only to a receiver that takes one.
		/// </summary>
		internal void Send(string message, object arg = null)
		{
			foreach (MonoBehaviour b in live)
				Engine.Call(b, message, arg);
		}
	}

	/// <summary>
	/// One RPC on the wire: to the listeners by name, or to the modules' _RPC handlers.
	/// </summary>
	internal class ResourceSync
	{
		internal enum SyncKind : byte
		{
			Listener,
			Module
		}

		internal SyncKind kind;
		internal string rpcName;
		internal object[] args;
		internal LobbyPeer sender;

		internal void Write(uLink.BitStream stream)
		{
			stream.Write((byte)kind);
			stream.Write(rpcName);
			stream.Write(args.Length);
			foreach (object arg in args)
				stream.Write<object>(arg);
		}

		internal static ResourceSync Read(uLink.BitStream stream, LobbyPeer sender)
		{
			var sync = new ResourceSync { kind = (SyncKind)stream.Read<byte>(), rpcName = stream.Read<string>(), sender = sender };
			sync.args = new object[stream.Read<int>()];
			for (int i = 0; i < sync.args.Length; i++)
				sync.args[i] = stream.Read<object>();
			return sync;
		}
	}
}
