/*
 * Drives the menu-scene lobby client through its states against a spawned lobby server, with a
 * second client in another peer for two-player flows. Client assembles the scene's components by
 * reflection from a given assembly, so the same code builds a client here or inside OtherPeer; the
 * helpers read private fields by name the same way. StartLobby spawns LobbyServer.dll with extra
 * arguments and waits for its ready line. The tests cover validation and lost connections,
 * queueing through team, hero and skin selection to a game server, the dedicated server's spend
 * and result calls, and the DatabaseGUI account editor.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Issue8LobbyFlowTests : LobbyWorld
{
	/// <summary>
	/// Covers both static and instance members, public or not, so private client state can be
	/// asserted directly.
	/// </summary>
	const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	static object Get(object o, string field) => o.GetType().GetField(field, Any).GetValue(o);
	/// <summary>
	/// Concatenating with "" gives a string even for a null field, so comparisons never throw on
	/// null.
	/// </summary>
	static string S(object o, string field) => "" + Get(o, field);
	static string State(dynamic c) => S(c.lobby, "state");
	/// <summary>
	/// The enum type is taken from the client's own assembly, because a HeroType from this process
	/// would not match a client living in the other peer.
	/// </summary>
	static dynamic Hero(dynamic c, int hero) => Enum.ToObject(((object)c.lobby).GetType().Assembly.GetType("HeroType"), hero);
	/// <summary>
	/// Wraps Until so the other peer is stepped on every poll; without it the second client never
	/// advances.
	/// </summary>
	static Func<Func<bool>, bool> With(OtherPeer other) => cond => Until(() => { other.Step(); return cond(); });

	/// <summary>A client as the menu scene holds it, in this process or another peer.</summary>
	static dynamic Client(Assembly a, int port)
	{
		// Removes the saved "Accounts" key so each client starts without stored accounts.
		PlayerPrefs.DeleteKey("Accounts");
		// GameObject is created from the given assembly as well, keeping every object in the same
		// world as the client.
		Func<string, dynamic> make = n => Activator.CreateInstance(a.GetType("UnityEngine.GameObject"), n);
		dynamic go = make("client");
		Func<string, dynamic> add = t => go.AddComponent(a.GetType(t));
		dynamic panels = add("UIPanelManager"), lobby = add("LobbyClient"), match = add("MultiplayerSetupMatch"), icons = add("MultiplayerHeroIconTemplate");
		lobby.lobbyServerPort = port;
		lobby.multiplayerSetupMatch = match;
		match.multiplayerSelectTeam = add("MultiplayerSelectTeam");
		match.multiplayerSelectHero = add("MultiplayerSelectHero");
		match.lobbyState = add("MultiplayerLobbyState");
		match.lobbyState.oneMatch = make("one match");
		// One panel manager stands in for all four panel slots.
		match.menuPanelManager = match.multiplayerPanelManager = match.pickUpPanelManager = match.setupHeroPanelManager = panels;
		match.heroIconTemplate = go;
		// Seven transforms and seven HeroStats are made in one loop, so the icon marks and hero
		// stat lists stay the same length; the single-player list gets seven null entries.
		dynamic marks = Array.CreateInstance(a.GetType("UnityEngine.Transform"), 7);
		for (int i = 0; i < 7; i++)
		{
			marks.SetValue(make("icon").transform, i);
			match.heroStatList.Add(add("HeroStats"));
			match.singlePlayerheroStatList.Add(null);
		}
		icons.blackScreen = icons.locked = icons.explanationMark = marks;
		// Thirty child objects, five per slot kind such as "BlueEmpty0" to "BlueEmpty4", are found
		// by name later under the client's transform.
		foreach (string slot in new[] { "Blue", "Red", "BlueEmpty", "RedEmpty", "BlueFilled", "RedFilled" })
			for (int i = 0; i < 5; i++)
				make(slot + i).transform.parent = go.transform;
		// Returned as an anonymous object, so callers use it through dynamic.
		return new { lobby, match, db = add("DatabaseGUI") };
	}

	/// <summary>
	/// Overload for callers that do not need the lobby process handle.
	/// </summary>
	int StartLobby(params string[] args) => StartLobby(out Process p, args);
	int StartLobby(out Process lobby, params string[] args)
	{
		int port = FreePort();
		lobby = Spawn("LobbyServer.dll", new[] { "--port", port.ToString() }.Concat(args).ToArray());
		Assert.True(Until(() => PeerSaid("Lobby initialized on " + at + port)));
		return port;
	}

	[Fact]
	public void ValidationReachesTheMenuAndRefusesExpiredOutdatedAndLostLobby()
	{
		int port = StartLobby(out Process lobby);
		dynamic c = Client(typeof(LobbyClient).Assembly, port);
		Assert.True(Until(() => State(c) == "MainMenu"));
		c.lobby.QueuePlayNow();
		// Queueing is refused with a message containing "expired", while the client stays in
		// MainMenu with the match panel shown.
		Assert.Contains("expired", S(c.lobby, "displayHudMessage"));
		Assert.True(c.match.lobbyState.oneMatch.activeSelf);
		Assert.Equal("MainMenu", State(c));

		// Killing the lobby must move the client to ConnectionFailed with the lost-connection
		// message.
		lobby.Kill();
		Assert.True(Until(() => State(c) == "ConnectionFailed"));
		Assert.Equal("Connection to the lobby lost", S(c.lobby, "displayHudMessage"));

		// A lobby requiring minimal version 2 must reject the client with a "new version" message
		// and drop the connection.
		c.lobby.lobbyServerPort = StartLobby("--minimalVersion", "2");
		c.lobby.StartClient("", true);
		Assert.True(Until(() => S(c.lobby, "displayHudMessage").Contains("new version")));
		Assert.True(Until(() => !uLobby.Lobby.isConnected));
	}

	[Fact]
	public void TwoClientsQueuePickTeamsHeroesSkinsAndAreSentToTheGameServer()
	{
		int port = StartLobby("--playersPerMatch", "2"), serverPort = FreePort();
		// The game server registers itself with the lobby; the arguments after "--" carry the
		// lobby and server ports.
		Spawn("Player.dll", "LobbyGameServer,GameServer", "--set", "GameServer.port=" + serverPort, "--", "-lobbyPort", port.ToString(), "-serverPort", serverPort.ToString());
		Assert.True(Until(() => PeerSaid("Game server available at " + IPAddress.Loopback + ":" + serverPort)));
		dynamic a = Client(typeof(LobbyClient).Assembly, port);
		var other = new OtherPeer();
		dynamic b = Client((Assembly)Get(other, "assembly"), port);
		var both = With(other);
		Assert.True(both(() => State(a) == "MainMenu" && State(b) == "MainMenu"));

		// Bob receives the invitation with an "expired" message and stays in MainMenu, while Ann
		// sits in FormGroup until she quits back to the menu.
		a.lobby.InviteGroup(S(b.lobby, "accountID"));
		Assert.True(both(() => State(a) == "FormGroup" && S(b.lobby, "displayHudMessage").Contains("expired")));
		Assert.Equal("MainMenu", State(b));
		a.lobby.QuitServer();
		Assert.True(both(() => State(a) == "MainMenu"));

		a.lobby.PlayNow();
		b.lobby.PlayNow();
		// Both clients must see two players in the match before teams are picked.
		Assert.True(both(() => a.match.playersDataDict.Count == 2 && b.match.playersDataDict.Count == 2));
		a.match.multiplayerSelectTeam.PickUpBlueTeam();
		// LobbyClient.team is static, so it reads Ann's value in this process; Bob's side is
		// checked through his private blue count.
		Assert.True(both(() => LobbyClient.team == LobbyClient.TeamMember.Blue && (int)Get(b.match.multiplayerSelectTeam, "bluePlayersCount") == 1));
		b.match.multiplayerSelectTeam.CheckRandomTeam();
		// With blue taken by Ann, Bob's random pick lands on Red.
		Assert.True(both(() => State(b) == "CharacterSelection"));
		Assert.Equal("Red", S(b.lobby, "team"));
		b.match.SwichToBlueTeam();
		Assert.True(both(() => S(b.lobby, "team") == "Blue"));

		// Time is sped up a hundredfold until Ann's static selection becomes Orc, then restored so
		// later waits run at normal speed.
		Time.timeScale = 100;
		Assert.True(both(() => LobbyClient.selectedHero == HeroType.Orc));
		Time.timeScale = 1;
		// With both on blue, neither the first empty slot nor the second filled slot is shown.
		Assert.False(a.lobby.transform.Find("BlueEmpty0").gameObject.activeSelf || a.lobby.transform.Find("BlueFilled1").gameObject.activeSelf);
		b.lobby.SelectHero(Hero(b, 0));
		// Index 0 is refused on the shared blue team as already taken; after Bob moves to red the
		// same index is accepted and reads back as Orc.
		Assert.True(both(() => S(b.lobby, "displayHudMessage").Contains("already taken")));
		b.match.multiplayerSelectTeam.RepickTeam();
		b.match.multiplayerSelectTeam.PickUpRedTeam();
		Assert.True(both(() => S(b.lobby, "team") == "Red"));
		b.lobby.SelectHero(Hero(b, 0));
		Assert.True(both(() => S(b.lobby, "selectedHero") == "Orc"));

		a.lobby.SelectSkin(2);
		a.lobby.SetReady();
		b.lobby.SetReady();
		Assert.True(both(() => State(a) == "ConnectingToGameServer" && State(b) == "ConnectingToGameServer"));
		// The statics read here belong to Ann, the client in this process.
		Assert.Equal(serverPort, LobbyClient.gameServerPort);
		Assert.Equal(2, LobbyClient.SkinIndex);
		// The game server logs the count passed on by the lobby and each team's elo.
		Assert.True(Until(() => PeerSaid("GameServer: Waiting for 2 players (elo blue 1000, red 1000)")));
	}

	[Fact]
	public void DedicatedServerGetsTheMatchConfirmsSpendSavesResultAndRestarts()
	{
		int port = StartLobby("--playersPerMatch", "1"), gamePort = FreePort();
		// The game server runs in this process, so its log is captured by redirecting Console
		// output and restored at the end.
		TextWriter stdout = Console.Out, output = new StringWriter();
		Console.SetOut(output);
		var go = new GameObject("server");
		// Fields are set while inactive, so both components see the ports once the object is
		// activated.
		go.SetActive(false);
		go.AddComponent<GameServer>().port = gamePort;
		var server = go.AddComponent<LobbyGameServer>();
		server.lobbyServerPort = port;
		server.serverPort = gamePort;
		go.SetActive(true);
		// The private restart delay is shortened to 0.5 after activation so the restart comes
		// quickly.
		typeof(LobbyGameServer).GetField("restartTime", Any).SetValue(server, 0.5f);
		Assert.True(Until(() => PeerSaid("Game server available at " + IPAddress.Loopback + ":" + gamePort)));

		var other = new OtherPeer();
		dynamic c = Client((Assembly)Get(other, "assembly"), port);
		var step = With(other);
		Assert.True(step(() => State(c) == "MainMenu"));
		c.lobby.PlayNow();
		Assert.True(step(() => State(c) == "MatchAccessSequence"));
		c.lobby.JoinBlueTeam();
		Assert.True(step(() => State(c) == "CharacterSelection"));
		c.lobby.SelectHero(Hero(c, 2));
		// Hero index 2 reads back as Phoenix.
		Assert.True(step(() => S(c.lobby, "selectedHero") == "Phoenix"));
		c.lobby.SetReady();
		// With one player per match only blue is filled, so red's elo shows 0.
		Assert.True(Until(() => output.ToString().Contains("GameServer: Waiting for 1 players (elo blue 1000, red 0)")));
		Assert.Contains("GameServer: Match 1 starting", output.ToString());

		server.ConfirmMatchSpend(S(c.lobby, "accountID"));
		Assert.True(Until(() => PeerSaid("Match spend confirmed for " + S(c.lobby, "accountID"))));
		// After saving the result the server is expected to restart, observed as the application
		// quitting.
		server.SaveMatchResult("Blue won", 1010, 990);
		Assert.True(Until(() => PeerSaid("Match 1 result saved: Blue won")));
		Assert.True(Until(() => Application.quitting));
		Console.SetOut(stdout);
	}

	[Fact]
	public void DatabaseGUIListsReadsWritesAndDeletesAccounts()
	{
		dynamic c = Client(typeof(LobbyClient).Assembly, StartLobby());
		DatabaseGUI db = c.db;
		Assert.True(Until(() => State(c) == "MainMenu"));
		// Presses a GUI button by its label, lets one frame pass for the press to take effect,
		// then waits on the condition.
		Func<string, Func<bool>, bool> press = (button, cond) => { GUI.Press(button); Frames(1); return Until(cond); };
		Func<string[]> ids = () => (string[])Get(db, "internalAccountIDs");
		// The only stored account after a refresh is the one the client made on connecting.
		Assert.True(press("Refresh list", () => ids() != null && ids().Length == 1));
		// Account ids serve as button labels, so pressing one loads that account.
		Assert.True(press(ids()[0], () => S(db, "accountID") == S(c.lobby, "accountID")));

		press("New GUID", () => true);
		string id = S(db, "internalAccountID");
		// The account id is a private field, set by reflection as if typed in.
		typeof(DatabaseGUI).GetField("accountID", Any).SetValue(db, "gc_admin");
		press("GameCenter", () => true);
		Assert.True(press("Write account", () => ids().Length == 2));
		// The GameCenter choice is stored as account type 2 and comes back when the account is
		// loaded.
		Assert.True(press(id, () => S(db, "accountID") == "gc_admin" && S(db, "selectedAccountType") == "2"));
		// Deleting leaves one account, and not the one just written.
		Assert.True(press("Delete account", () => ids().Length == 1 && ids()[0] != id));
	}
}
