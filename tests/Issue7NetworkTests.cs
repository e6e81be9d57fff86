using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Game server, game clients and their relays in separate processes on loopback.</summary>
public class Issue7NetworkTests : World
{
	// The README's hero prefab per role.
	const string Hero = "uLinkNetworkView,NetAttributesController,NetSkillController,NetFSMWrapper,NetSmoothRigidbody,HeroStats,NetHealthManager,UIProgressBar,";
	/// <summary>
	/// Each role list is the shared hero list plus one role component, matching the trailing comma
	/// in Hero.
	/// </summary>
	const string Creator = Hero + "PlayerCreator", Owner = Hero + "PlayerOwner", Proxy = Hero + "PlayerProxy";
	const string Events = "Move To Target,Target Set";
	/// <summary>
	/// SelectMany turns each entry into a pair, so "HeroStats.hpMax=100" becomes "--set",
	/// "HeroStats.hpMax=100" on the command line.
	/// </summary>
	static readonly string[] Fields = new[] { "NetAttributesController.Wrapper=NetFSMWrapper", "NetAttributesController.skillController=NetSkillController",
		"NetAttributesController.behavior=PlayMakerFSM", "NetAttributesController.heroStats=HeroStats", "NetAttributesController.NetHealthManager=NetHealthManager",
		"NetHealthManager.healthBar=UIProgressBar", "HeroStats.hpMax=100", "PlayerCreator.Fsm=PlayMakerFSM", "PlayerOwner.Fsm=PlayMakerFSM", "PlayerProxy.Fsm=PlayMakerFSM",
		"PlayMakerFSM.FsmEvents=" + Events, "PlayMakerFSM.BoolVariables=isValid,SetChase" }.SelectMany(s => new[] { "--set", s }).ToArray();

	/// <summary>A hero prefab as the assets hold it, fields set as the Inspector would.</summary>
	static GameObject Prefab(string name, string components)
	{
		// The object stays inactive while its components are added and wired; nothing in this
		// method activates it.
		var go = new GameObject(name);
		go.SetActive(false);
		// Engine.FindType resolves each component name; the split of Hero's trailing comma in
		// Creator yields "...,UIProgressBar,PlayerCreator" with no empty entry.
		foreach (string c in components.Split(',')) go.AddComponent(Engine.FindType(c));
		var fsm = go.GetComponent<PlayMakerFSM>();
		fsm.FsmEvents = Events.Split(',').Select(e => new FsmEvent(e)).ToArray();
		fsm.BoolVariables = new[] { "isValid", "SetChase" };
		var a = go.GetComponent<NetAttributesController>();
		a.Wrapper = go.GetComponent<NetFSMWrapper>();
		a.skillController = go.GetComponent<NetSkillController>();
		a.behavior = fsm;
		(a.heroStats = go.GetComponent<HeroStats>()).hpMax = 100;
		(a.NetHealthManager = go.GetComponent<NetHealthManager>()).healthBar = go.GetComponent<UIProgressBar>();
		// Only the role component present on this prefab gets the FSM, so one method serves all
		// three roles.
		if (go.GetComponent<PlayerCreator>()) go.GetComponent<PlayerCreator>().Fsm = fsm;
		if (go.GetComponent<PlayerOwner>()) go.GetComponent<PlayerOwner>().Fsm = fsm;
		if (go.GetComponent<PlayerProxy>()) go.GetComponent<PlayerProxy>().Fsm = fsm;
		// Registered under the same names that spawned processes receive through "--prefab", e.g.
		// HeroO and HeroP.
		Resources.Register(name, go);
		return go;
	}

	System.Diagnostics.Process Server(int port)
	{
		// The server process gets all three role prefabs by name and the port to listen on, then
		// the shared field wiring.
		var p = Spawn("Player.dll", new[] { "--prefab", "HeroC=" + Creator, "--prefab", "HeroO=" + Owner, "--prefab", "HeroP=" + Proxy, "GameServer", "--set", "GameServer.port=" + port,
			"--set", "GameServer.creatorPrefab=HeroC", "--set", "GameServer.ownerPrefab=HeroO", "--set", "GameServer.proxyPrefab=HeroP" }.Concat(Fields).ToArray());
		// The spawned process has up to the longer limit of 60 to report it is listening before
		// the test fails.
		Assert.True(Until(() => PeerSaid("initialized on port " + port), 60));
		return p;
	}

	/// <summary>
	/// Clients need only owner and proxy prefabs; the slash-separated argument lists HUD objects as
	/// name=component pairs.
	/// </summary>
	System.Diagnostics.Process Client(int port, string name, string team) =>
		Spawn("Player.dll", new[] { "--prefab", "HeroO=" + Owner, "--prefab", "HeroP=" + Proxy, "GUIText/HPBar=UIProgressBar/XPBar=UIProgressBar/HPLabel=GUIText/XPLabel=GUIText/LevelLabel=GUIText/OrbLabel=GUIText", "GameClient", "--set", "GameClient.quickHost=localhost", "--set", "GameClient.quickPort=" + port,
			"--set", "LobbyClient.playerName=" + name, "--set", "LobbyClient.team=" + team }.Concat(Fields).ToArray());

	/// <summary>
	/// Registers the owner and proxy prefabs in this process before connecting, so the hero spawned
	/// for Ann can be found as a PlayerOwner.
	/// </summary>
	GameObject Join(int port)
	{
		Prefab("HeroO", Owner);
		Prefab("HeroP", Proxy);
		new GameObject("Client").AddComponent<GameClient>().Connect("localhost", port, "Ann", "Blue");
		Assert.True(Until(() => Object.FindObjectOfType<PlayerOwner>() != null, 60));
		return Object.FindObjectOfType<PlayerOwner>().gameObject;
	}

	[Fact]
	public void ServerServesAMatchPerTeamAndEndsItWhenATeamLeaves()
	{
		int port = FreePort();
		var go = new GameObject("Server");
		go.SetActive(false);
		var server = go.AddComponent<GameServer>();
		server.port = port;
		// With two connections allowed, the third client, Cid, is expected to be refused with
		// TooManyConnectedPlayers.
		server.maxConnections = 2;
		server.creatorPrefab = new[] { Prefab("HeroC", Creator) };
		server.ownerPrefab = new[] { Prefab("HeroO", Owner) };
		server.proxyPrefab = new[] { Prefab("HeroP", Proxy) };
		go.SetActive(true);
		Client(port, "Ann", "Blue");
		var bob = Client(port, "Bob", "Red");
		Assert.True(Until(() => server.connectedBluePlayers == 1 && server.connectedRedPlayers == 1, 60));
		Client(port, "Cid", "Blue");
		Assert.True(Until(() => PeerSaid("Could not connect to the game server: TooManyConnectedPlayers"), 60));
		// Each PlayerCreator's network view has a distinct owner, proving one creator per
		// connected client.
		Assert.Equal(2, Object.FindObjectsOfType<PlayerCreator>().Select(c => c.networkView.owner).Distinct().Count());

		server.SetTotalPlayers(2, 1000, 1100);
		Assert.True(Until(() => PeerSaid("Ann: all players are in") && PeerSaid("Bob: all players are in"), 30));
		// Killing Bob's process removes the only red player, which ends the match: the server
		// stops serving and the red count drops to 0.
		bob.Kill();
		Assert.True(Until(() => !uLink.Network.isServer, 30));
		Assert.Equal(0, server.connectedRedPlayers);
	}

	[Fact]
	public void ClientJoinsSeesOthersAndKeepsTheErrorForTheGui()
	{
		int port = FreePort();
		var server = Server(port);
		GameObject hero = Join(port);
		Assert.True(hero.GetComponent<uLink.NetworkView>().isMine);
		Assert.Equal(uLink.NetworkConnectionError.NoError, GameClient.lastError);
		Client(port, "Bob", "Red");
		Assert.True(Until(() => Object.FindObjectOfType<PlayerProxy>() != null, 60));

		// With the quitting flag set before the client object is destroyed, the disconnection is
		// not recorded as a mode, which the null check confirms.
		GameClient.isQuitingMatch = true;
		Object.Destroy(Object.FindObjectOfType<GameClient>().gameObject);
		Assert.True(Until(() => !uLink.Network.isClient, 30));
		Assert.Null(GameClient.currentDisconnectionMode);
		// The flag is cleared so the next disconnection is reported, here "LostConnection" after
		// the server process is killed.
		GameClient.isQuitingMatch = false;
		var client = new GameObject("Client").AddComponent<GameClient>();
		client.Connect("localhost", port, "Ann", "Blue");
		Assert.True(Until(() => uLink.Network.isClient, 60));
		server.Kill();
		Assert.True(Until(() => GameClient.currentDisconnectionMode == "LostConnection", 30));
		// Connecting with no server left records ConnectionFailed in the static lastError read by
		// the GUI.
		client.Connect("localhost", port, "Ann", "Blue");
		Assert.True(Until(() => GameClient.lastError == uLink.NetworkConnectionError.ConnectionFailed, 30));
	}

	[Fact]
	public void OwnerCommandsReachTheServerAndItsEventsComeBack()
	{
		int port = FreePort();
		Server(port);
		GameObject hero = Join(port);
		var fsm = hero.GetComponent<PlayMakerFSM>();
		// isValid is raised by the owner; the server clearing it again shows the command's round
		// trip reached the server.
		fsm.FsmVariables.GetFsmBool("isValid").Value = true;
		hero.GetComponent<NetFSMWrapper>().SetChaseOnServer(new Vector3(3, 0, 4));
		Assert.True(Until(() => fsm.Fsm.Events.Contains("Move To Target"), 30));
		Assert.True(Until(() => !fsm.FsmVariables.GetFsmBool("isValid").Value, 30));
		// The server's chase bool reaches the owner and the proxy (Bob's here) at the index it declares; the server and Bob run clean.
		Client(port, "Bob", "Red");
		Assert.True(Until(() => Object.FindObjectOfType<PlayerProxy>() != null, 60));
		// Every wrapper chases its own view id, so after the change each FSM in this process,
		// owner and proxy alike, must show SetChase true.
		foreach (NetFSMWrapper w in Object.FindObjectsOfType<NetFSMWrapper>()) w.SetNetChaseOpponent(w.networkView.viewID);
		Assert.True(Until(() => Object.FindObjectsOfType<PlayMakerFSM>().All(f => f.FsmVariables.BoolVariables.Any(v => v.Name == "SetChase" && v.Value)), 30));
		// A false result is wanted here: the wait runs its full limit of 2 without any peer
		// printing "Exception".
		Assert.False(Until(() => PeerSaid("Exception"), 2));
	}

	[Fact]
	public void MovementFollowsTheServerSmoothlyAndTeleportsWhenFarOff()
	{
		int port = FreePort();
		Server(port);
		GameObject hero = Join(port);
		hero.GetComponent<uLink.NetworkView>().RPC("Teleport", uLink.RPCMode.Server, new Vector3(20, 0, 0));
		Assert.True(Until(() => hero.transform.position.x == 20, 30));
		// Waits the full limit of 1 so the position settles before the hero is pushed off.
		Until(() => false, 1);

		// Two units off: the owner must move back gradually, seen first between 18 and 19.5, then
		// past 19.8.
		hero.transform.position = new Vector3(18, 0, 0);
		Assert.True(Until(() => hero.transform.position.x > 18, 30));
		Assert.True(hero.transform.position.x < 19.5f);
		Assert.True(Until(() => hero.transform.position.x > 19.8f, 30));

		// Twenty units off: the owner is expected to jump back, landing on 20 to one decimal place
		// instead of sliding.
		hero.transform.position = Vector3.zero;
		Assert.True(Until(() => hero.transform.position.x != 0, 30));
		Assert.Equal(20, hero.transform.position.x, 1);
	}
}
