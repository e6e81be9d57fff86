/*
 * Tests the uLobby connection, server registry, logging and request helpers against a lobby server
 * in a spawned process. Listener records lobby callbacks and the status RPC as strings, so event
 * order can be compared as one list. OtherPeer loads a second copy of the lobby assembly in its
 * own collectible load context, giving a second peer with separate static state in this process.
 * That peer's frames advance only when Step is called. Static registry handlers and log writers
 * set by a test are cleared before it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using uLobby;
using Xunit;

/// <summary>Lobby tests' helpers: the lobby stand-in in a child process, listeners, another peer in this process.</summary>
public abstract class LobbyWorld : World
{
	public class Listener : MonoBehaviour
	{
		public List<string> said = new List<string>();
		void uLobby_OnConnected() { said.Add("connected"); }
		void uLobby_OnFailedToConnect(LobbyConnectionError error) { said.Add("failed " + error); }
		void uLobby_OnDisconnected() { said.Add("disconnected"); }
		/// <summary>
		/// Only the client and server counts are kept, so "status 1 0" means one client and no
		/// servers.
		/// </summary>
		[RPC] void SyncLobbyStatus(int clients, int inMatch, int servers, int active) { said.Add("status " + clients + " " + servers); }
	}

	/// <summary>Another uLobby peer in this process: its own copy of the assembly, so its own static state and frame loop.</summary>
	protected class OtherPeer
	{
		readonly Assembly assembly = new AssemblyLoadContext(null, true).LoadFromAssemblyPath(typeof(Lobby).Assembly.Location);
		/// <summary>
		/// Takes the first public method with that name and argument count and invokes it as
		/// static; property getters are reached by names such as get_isServer.
		/// </summary>
		public object Call(string type, string method, params object[] args) =>
			assembly.GetType(type).GetMethods().First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);
		public object New(string type, params object[] args) => Activator.CreateInstance(assembly.GetType(type), args);
		public void Step() => Call("UnityEngine.Engine", "Step");
	}

	/// <summary>
	/// The registry reports endpoints as address and port, so this prefix plus a port matches what
	/// the handlers print.
	/// </summary>
	protected static readonly string at = IPAddress.Loopback + ":";

	protected int StartLobby()
	{
		int port = FreePort();
		Spawn("LobbyServer.dll", "--port", port.ToString());
		Assert.True(Until(() => PeerSaid("Lobby initialized")));
		return port;
	}

	protected static Listener Listen()
	{
		var listener = new GameObject("listener").AddComponent<Listener>();
		Lobby.AddListener(listener);
		return listener;
	}

}

public class Issue5LobbyTests : LobbyWorld
{
	[Fact]
	public void ServerAndClientConnectExchangeAnRpcAndLeave()
	{
		int port = StartLobby();
		Listener listener = Listen();
		Lobby.ConnectAsServer("", port);
		Assert.True(Until(() => listener.said.Contains("connected")));
		Assert.True(Lobby.isServer && Lobby.peer.type == LobbyPeerType.Server);
		Assert.True(Until(() => PeerSaid("Peer connected: Server")));
		Lobby.Disconnect();
		Assert.True(Until(() => PeerSaid("Peer disconnected: Server")));

		Lobby.ConnectAsClient("", port);
		Assert.True(Until(() => Lobby.isClient));
		Lobby.RPC("UpdateLobbyStatus", Lobby.lobby);
		Assert.True(Until(() => listener.said.Contains("status 1 0")));
		Lobby.Disconnect();
		// The whole list fixes the order: connect, disconnect, reconnect as client, the status
		// reply, and the final disconnect.
		Assert.Equal(new[] { "connected", "disconnected", "connected", "status 1 0", "disconnected" }, listener.said);
		Assert.True(Until(() => PeerSaid("Peer disconnected: Client")));
		Assert.False(PeerSaid("Bad message"));
	}

	[Fact]
	public void NoLobbyOnThePortIsAFailedConnection()
	{
		Listener listener = Listen();
		// Nothing listens on a free port, so the listener must hear ConnectionFailed and the lobby
		// must stay disconnected.
		Lobby.ConnectAsClient("", FreePort());
		Assert.True(Until(() => listener.said.Contains("failed ConnectionFailed")));
		Assert.False(Lobby.isConnected);
	}

	[Fact]
	public void ClientSeesServersAddedUpdatedRemovedAndDropped()
	{
		int port = StartLobby();
		var seen = new List<string>();
		ServerRegistry.OnServerAddedHandler added = s => seen.Add("added " + s.endpoint);
		ServerRegistry.OnServerDataUpdatedHandler updated = s => seen.Add("updated " + s.endpoint);
		ServerRegistry.OnServerRemovedHandler removed = s => seen.Add("removed " + s.endpoint);
		ServerRegistry.OnServerAdded += added;
		ServerRegistry.OnServerDataUpdated += updated;
		ServerRegistry.OnServerRemoved += removed;
		var server = new OtherPeer();
		server.Call("uLobby.Lobby", "ConnectAsServer", "", port);
		// Nothing else drives the second peer, so it is stepped inside the wait.
		Assert.True(Until(() => { server.Step(); return (bool)server.Call("uLobby.Lobby", "get_isServer"); }));
		// With only a port given, the server is listed under the loopback address, the same form
		// as the 7002 server added later with an explicit host.
		server.Call("uLobby.ServerRegistry", "AddServer", 7001, new object[] { "first" });
		Assert.True(Until(() => PeerSaid("Server added")));

		Lobby.ConnectAsClient("", port);
		Assert.True(Until(() => seen.Contains("added " + at + "7001")));
		server.Call("uLobby.ServerRegistry", "UpdateServerData", new object[] { new object[] { "second" } });
		Assert.True(Until(() => seen.Contains("updated " + at + "7001")));
		server.Call("uLobby.ServerRegistry", "RemoveServer");
		Assert.True(Until(() => seen.Contains("removed " + at + "7001")));
		server.Call("uLobby.ServerRegistry", "AddServer", IPAddress.Loopback.ToString(), 7002, new object[0]);
		Assert.True(Until(() => seen.Contains("added " + at + "7002")));
		// Disconnecting the server peer must drop its remaining server from the client's list.
		server.Call("uLobby.Lobby", "Disconnect");
		Assert.True(Until(() => seen.Contains("removed " + at + "7002")));
		// The events are static and outlive the test, so its handlers are removed here.
		ServerRegistry.OnServerAdded -= added;
		ServerRegistry.OnServerDataUpdated -= updated;
		ServerRegistry.OnServerRemoved -= removed;
	}

	[Fact]
	public void WritersGetOnlyLevelsAtOrAboveMinLevel()
	{
		var written = new List<string>();
		Log.infoWriter = (flags, args) => written.Add("info");
		Log.warningWriter = (flags, args) => written.Add("warning " + flags + " " + string.Concat(args));
		// A Warning minimum drops Info and passes Warning. Raising it to Error drops the later
		// Warning, leaving one line with its flag and joined arguments.
		Log.minLevel = LogLevel.Warning;
		Log.Info(LogFlags.Lobby, "not written");
		Log.Warning(LogFlags.Account, "written ", 1);
		Log.minLevel = LogLevel.Error;
		Log.Warning(LogFlags.Account, "not written");
		Log.infoWriter = Log.warningWriter = null;
		Assert.Equal(new[] { "warning Account written 1" }, written);
	}

	static System.Collections.IEnumerator Failing()
	{
		yield return null;
		throw new InvalidOperationException("failed");
	}

	[Fact]
	public void AFailedRequestRaisesItsExceptionHandlerAndCheckThrows()
	{
		var request = new Request<string>(new GameObject("owner").AddComponent<Listener>());
		var raised = new List<string>();
		request.OnException += (r, e) => raised.Add("exception " + e.Message);
		request.OnSuccessful += r => raised.Add("successful");
		request.OnDone += r => raised.Add("done " + ((Request<string>)r).result);
		// The factory stores "kept" as the result, then returns an enumerator that throws on its
		// second step. RunRequest does not finish at once; after two frames the exception handler
		// runs, then OnDone runs with the stored result. OnSuccessful is not raised, and Check
		// rethrows the exception.
		request.userData = (Request.EnumeratorFactory<Request<string>>)(r => { r.SetResult("kept"); return Failing(); });
		Request.RunRequest(request);
		Assert.False(request.isDone);
		Frames(2);
		Assert.Equal(new[] { "exception failed", "done kept" }, raised);
		Assert.True(request.isDone && !request.isSuccessful && request.exception.Message == "failed");
		Assert.Throws<InvalidOperationException>(() => request.Check());
	}
}
