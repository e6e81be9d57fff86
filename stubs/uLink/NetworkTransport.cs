// Stand-in for uLink's transport: server, clients and the messages between them over TCP.
using System;
using System.Collections.Generic;
using System.Net;
using UnityEngine;

namespace uLink
{
	public static partial class Network
	{
		static readonly Dictionary<int, NetworkView> views = new Dictionary<int, NetworkView>();
		public static NetworkPeerType peerType { get; private set; }
		public static NetworkPlayer player { get; private set; } = NetworkPlayer.unassigned;
		public static bool isServer => peerType == NetworkPeerType.Server;
		public static bool isClient => peerType == NetworkPeerType.Client;
		public static double time => Time.time;
		internal static bool IsConnected(NetworkPlayer p) => false;
		internal static IPEndPoint EndPointOf(NetworkPlayer p) => null;
		internal static BitStream LoginDataOf(NetworkPlayer p) => null;
		internal static object LocalDataOf(NetworkPlayer p) => null;
		internal static void SetLocalData(NetworkPlayer p, object value) { }
		internal static void SendRPC(NetworkView view, string name, RPCMode mode, NetworkPlayer? target, object[] args) { }
		internal static NetworkView FindView(NetworkViewID id) => views.TryGetValue(id.id, out NetworkView v) ? v : null;
		internal static void Forget(NetworkView v) => views.Remove(v.viewID.id);
	}
}
