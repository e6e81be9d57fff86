/*
 * Runs chat and pings across two processes. A spawned server hosts the chat, message list and ping
 * manager on view 1, and this process joins as a player with a board on the same view ID. Keys are
 * fed one frame at a time through Input.inputString, and taps through mouse state. Results are
 * read from GUIText lines and ping renderers after they come back through the server.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A game server with the match's chat and ping object (view 1) in another process; this process is a player.</summary>
public class Issue18ChatTests : World
{
	/// <summary>
	/// Spawns the server with its prefabs and field settings, and registers a local "Hero" prefab
	/// so the client can instantiate its own hero. It then connects and returns that hero once its
	/// NetAttributesController appears.
	/// </summary>
	GameObject Join()
	{
		int port = FreePort();
		Spawn("Player.dll", "--prefab", "HeroC=uLinkNetworkView,NetAttributesController,PlayerCreator,SphereCollider", "--prefab", "Hero=uLinkNetworkView", "--prefab", "Line=GUIText",
			"GameServer", "uLinkNetworkView,GUIText,ChatServer,MessageList,PingManager", "--set", "GameServer.port=" + port, "--set", "GameServer.creatorPrefab=HeroC",
			"--set", "GameServer.ownerPrefab=Hero", "--set", "GameServer.proxyPrefab=Hero", "--set", "PlayerCreator.Fsm=PlayMakerFSM", "--set", "uLinkNetworkView.viewID=1",
			"--set", "ChatServer.messageList=MessageList", "--set", "MessageList.messagePrefab=Line");
		Assert.True(Until(() => PeerSaid("initialized on port " + port), 60));
		var hero = new GameObject("Hero");
		hero.SetActive(false);
		hero.AddComponent<uLinkNetworkView>();
		hero.AddComponent<NetAttributesController>();
		Resources.Register("Hero", hero);
		new GameObject("Client").AddComponent<GameClient>().Connect("localhost", port, "Ann", "Blue");
		Assert.True(Until(() => Object.FindObjectOfType<NetAttributesController>() != null, 60));
		return Object.FindObjectOfType<NetAttributesController>().gameObject;
	}

	static GameObject Board()
	{
		var go = new GameObject("Chat");
		go.SetActive(false);
		// View ID 1 matches the server's uLinkNetworkView.viewID=1, so chat and ping calls reach
		// the matching object on both sides.
		go.AddComponent<uLinkNetworkView>().viewID = new uLink.NetworkViewID(1);
		go.AddComponent<GUIText>();
		var chat = go.AddComponent<ChatClient>();
		chat.messageList = go.AddComponent<MessageList>();
		var line = new GameObject("Line");
		line.SetActive(false);
		Resources.Register("Line", line);
		chat.messageList.messagePrefab = line.AddComponent<GUIText>();
		go.AddComponent<PingManager>();
		go.SetActive(true);
		return go;
	}

	static void Type(string keys) { Input.inputString = keys; Frames(1); }

	/// <summary>
	/// Instantiated message lines carry Unity's "(Clone)" suffix, which keeps the inactive "Line"
	/// prefab itself out of the count.
	/// </summary>
	static GUIText[] Lines() => Object.FindObjectsOfType<GUIText>().Where(t => t.name == "Line(Clone)").ToArray();

	[Fact]
	public void ALineTypedGoesThroughTheServerAndShowsInItsColour()
	{
		Join();
		GameObject board = Board();
		LobbyClient.team = LobbyClient.TeamMember.Blue;
		// Enter opens the prompt, and the backspace in "hj\bi" removes the j, leaving "hi". The
		// caret blinks, so the two reads are sorted before they are compared.
		Type("\n");
		Type("hj\bi");
		string shown = board.guiText.text;
		Frames(25);
		Assert.Equal(new[] { "Chat> hi", "Chat> hi." }, new[] { shown, board.guiText.text }.OrderBy(t => t));
		Type("\n");
		Assert.Equal("", board.guiText.text);
		// An empty line that is opened and closed sends nothing, so only "hi" and "yo" arrive.
		// Sorted top to bottom, the first line sits at y 20, and both take the Blue team's colour.
		Type("\n\n");
		Type("\nyo\n");
		Assert.True(Until(() => Lines().Length == 2, 30));
		GUIText[] lines = Lines().OrderBy(l => l.pixelOffset.y).Reverse().ToArray();
		Assert.Equal(new[] { "hi", "yo" }, lines.Select(l => l.text));
		Assert.Equal(20, lines[0].pixelOffset.y);
		Assert.All(lines, l => Assert.Equal(Color.blue, l.material.color));
	}

	[Fact]
	public void APointOrHeroPingComesBackThroughTheServerScalingInUntilItHides()
	{
		GameObject hero = Join();
		PingObject ping = Pings();
		Frames(1);
		Renderer shown = ping.target_3D.GetComponent<Renderer>(), mini = ping.target_mini_map.GetComponent<Renderer>();

		Object.FindObjectOfType<PingManager>().ShowPing(new Vector3(10, 0, 0), 0);
		Assert.True(Until(() => shown.enabled && mini.enabled, 30));
		Assert.Equal(new Vector3(10, 0, 0), ping.transform.position);
		// After 100 frames the marker still shows but has shrunk below 0.6; by 160 frames both
		// renderers are hidden.
		Frames(100);
		Assert.True(shown.enabled && ping.transform.localScale.x < 0.6f);
		Frames(60);
		Assert.False(shown.enabled || mini.enabled);

		Object.FindObjectOfType<PingManager>().ShowPing(Vector3.zero, 0);
		Assert.True(Until(() => shown.enabled, 30));
		// The second ping is expected to follow the hero: moving the hero to x 2 carries the
		// marker past x 1.
		hero.transform.position = new Vector3(2, 0, 0);
		Frames(1);
		Assert.True(ping.transform.position.x > 1);
	}

	static PingObject Pings()
	{
		var ping = new GameObject("Ping").AddComponent<PingObject>();
		ping.target_3D = new GameObject("3D").AddComponent<MeshRenderer>().transform;
		ping.target_mini_map = new GameObject("Minimap").AddComponent<MeshRenderer>().transform;
		Board().GetComponent<PingManager>().pingObjects = new[] { ping };
		return ping;
	}

	[Fact]
	public void ATapInPingModePingsThePoint()
	{
		GameObject hero = Join();
		PingObject ping = Pings();
		var cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 20, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		new GameObject("Ground").AddComponent<BoxCollider>().size = new Vector3(50, 1, 50);
		var input = new GameObject("Input").AddComponent<NetInputController>();
		input.all = ~0;
		input.SetObject(hero, null);
		input.SendMessage("SelectPing");
		Input.mousePosition = cam.WorldToScreenPoint(new Vector3(10, 0, 0));
		// The button goes down on one frame and up on the next, which makes a tap. The camera
		// looks straight down from y 20, so the screen point maps back to x 10 on the ground.
		foreach (bool down in new[] { true, false }) { Input.SetMouseButton(0, down); Frames(1); }
		Assert.True(Until(() => ping.target_3D.GetComponent<Renderer>().enabled, 30));
		Assert.Equal(10, ping.transform.position.x, 0);
	}
}
