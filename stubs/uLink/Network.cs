// Stand-in for uLink, the game's networking library: its public types as the scripts call them.
// The transport behind them (TCP on loopback or a configured host) is in NetworkTransport.cs.
using System;
using UnityEngine;

namespace uLink
{
	public enum RPCMode { Server, Others, All, Owner, OthersExceptOwner, AllExceptOwner, Buffered, OthersBuffered, AllBuffered }
	public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15, AlreadyConnectedToAnotherServer = 16, TooManyConnectedPlayers = 18, ApprovalDenied = 27, CreateSocketOrThreadFailure = -1 }
	public enum NetworkDisconnection { Disconnected, LostConnection, Redirecting }
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum NetworkStateSynchronization { Off, Reliable, Unreliable, ReliableDeltaCompressed }
	[Flags] public enum NetworkLogFlags { }

	public struct NetworkPlayer
	{
		public readonly int id;
		public NetworkPlayer(int id) { this.id = id; }
		public static NetworkPlayer server => new NetworkPlayer(0);
		public static NetworkPlayer unassigned => new NetworkPlayer(-1);
		public bool isServer => id == 0;
		public BitStream loginData => Network.LoginDataOf(this);
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) => a.id == b.id;
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) => a.id != b.id;
		public override bool Equals(object o) => o is NetworkPlayer p && p.id == id;
		public override int GetHashCode() => id;
		public override string ToString() => id.ToString();
	}

	public struct NetworkViewID
	{
		public readonly int id;
		public NetworkViewID(int id) { this.id = id; }
		public static NetworkViewID unassigned => new NetworkViewID(0);
		public static bool operator ==(NetworkViewID a, NetworkViewID b) => a.id == b.id;
		public static bool operator !=(NetworkViewID a, NetworkViewID b) => a.id != b.id;
		public override bool Equals(object o) => o is NetworkViewID v && v.id == id;
		public override int GetHashCode() => id;
		public override string ToString() => "ViewID " + id;
	}

	public struct NetworkMessageInfo
	{
		public NetworkPlayer sender;
		public double timestamp;
		public NetworkView networkView;
	}

	public class NetworkPlayerApproval
	{
		public NetworkPlayer player;
		public BitStream loginData;
		internal bool? approved;
		internal NetworkConnectionError denial;
		/// <summary>
		/// This stub ignores approvalData, while uLink passes it on to the approved client.
		/// </summary>
		public void Approve(params object[] approvalData) { approved = true; }
		public void Deny(NetworkConnectionError error = NetworkConnectionError.ApprovalDenied) { approved = false; denial = error; }
	}

	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public NetworkView networkView => GetComponent<NetworkView>();
	}

	/// <summary>A networked object's identity: its view ID, owner, and RPCs and state sync by name.</summary>
	public class NetworkView : UnityEngine.MonoBehaviour
	{
		public NetworkViewID viewID;
		public NetworkPlayer owner = NetworkPlayer.server;
		public UnityEngine.Component observed;
		public NetworkStateSynchronization stateSynchronization = NetworkStateSynchronization.Unreliable;
		public BitStream initialData;
		public bool isMine => owner == Network.player;
		public void RPC(string name, RPCMode mode, params object[] args) => Network.SendRPC(this, name, mode, null, args);
		public void RPC(string name, NetworkPlayer target, params object[] args) => Network.SendRPC(this, name, RPCMode.Server, target, args);
		public static NetworkView Find(NetworkViewID id) => Network.FindView(id);
		public static NetworkView Get(UnityEngine.Component c) => c.GetComponent<NetworkView>();
		public static NetworkView Get(GameObject g) => g.GetComponent<NetworkView>();
		protected virtual void Awake() { if (viewID != NetworkViewID.unassigned && Find(viewID) == null) Network.Register(this); }
		protected virtual void OnDestroy() => Network.Forget(this);
	}
}
