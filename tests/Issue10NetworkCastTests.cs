/*
 * Runs a hero's skill and the in-match store across processes. Peer spawns Player.dll with the
 * HeroC, HeroO and HeroP prefabs built from the Hero template and the shared --set list. Prefab
 * rebuilds the owner and proxy prefabs in this process and registers them under the names the
 * server is told to use. Each test waits for the server's line naming its port, registers the
 * local prefabs and connects as Ann. It then drives the owner hero and checks both local state and
 * counts taken from the other processes' output. The script field picks the skill component, so a
 * test that changes it must do so before its first Peer or Prefab call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A cast across processes: this process is the casting client, the server and the other client are spawned.</summary>
public class Issue10NetworkCastTests : World
{
	// A hero with a skill ({1}: Flame of Hope, Sacrificial Dagger) as the prefab holds it.
	const string Hero = "uLinkNetworkView,NetAttributesController,NetSkillController,{0},NetFSMWrapper,NetSmoothRigidbody,HeroStats,NetHealthManager,Animation"
		+ "/Skill=uLinkNetworkView,PlayMakerFSM,MeshRenderer,Animation,NetSkillPosition,NetSkillTargets,NetSkill,NetSkillWrapper,NetSkillEffect,{1}";
	/// <summary>
	/// Field values for NetAttributesController, written as comma lists. The six-long and
	/// three-long lists match the arrays Prefab allocates, and each bar slot is given as x.
	/// </summary>
	static readonly string[] Fields = { "Wrapper=NetFSMWrapper", "skillController=NetSkillController", "behavior=PlayMakerFSM", "heroStats=HeroStats", "NetHealthManager=NetHealthManager",
		"cooldownSkills=0,0,0,0,0,0", "cooldownToCast=0,0,0,0,0,0", "cooldownBar=x,x,x,x,x,x", "cooldownItems=0,0,0", "cooldownToUseItem=0,0,0" };
	/// <summary>
	/// Prefixes each field with its component, appends the other components' values, then puts a
	/// --set before every entry so Peer can pass the array straight on as arguments. The HealthBuff
	/// of 10 lasting 3 yields the hpMax of 110 that the first test waits for.
	/// </summary>
	static readonly string[] Sets = Fields.Select(f => "NetAttributesController." + f).Concat(new[] { "HeroStats.hpMax=100", "HeroStats.tag=Hero",
		"NetSkillController.skill=Skill", "NetSkillController.skillLevels=1,0,0,0,0,0", "PlayerCreator.Fsm=PlayMakerFSM", "PlayerOwner.Fsm=PlayMakerFSM",
		"PlayerProxy.Fsm=PlayMakerFSM", "NetSkill.positionType=HeroLocal", "NetSkill.sName=Flame of Hope", "NetPhoenixFlameOfHope.explosion=Animation", "NetPhoenixFlameOfHope.effectTexture=a,b",
		"NetPhoenixFlameOfHope.buffDuration=3", "NetPhoenixFlameOfHope.cooldown=5", "NetSkillEffect.targetType=AllyTeam",
		"NetSkillEffect.affectHeroes=true", "NetSkillEffect.buffType=HealthBuff", "NetSkillEffect.effectManagement=Duration",
		"NetSkillEffect.effectBuffValue=10", "NetSkillEffect.effectDuration=3", "NetSkillEffect.applicationTimes=1", "NetSkillEffect.applicationIntervals=0" }).SelectMany(s => new[] { "--set", s }).ToArray();

	/// <summary>
	/// Fills the {1} slot of Hero in both Peer and Prefab. As an instance field it starts at Flame
	/// of Hope in each test, and the dagger test replaces it before building anything.
	/// </summary>
	string script = "NetPhoenixFlameOfHope";
	/// <summary>
	/// The three prefabs differ only in the role placed in {0}: HeroC gets PlayerCreator plus a
	/// SphereCollider, HeroO gets PlayerOwner and HeroP gets PlayerProxy. The common Sets follow,
	/// and the caller's args come last.
	/// </summary>
	System.Diagnostics.Process Peer(params string[] args) =>
		Spawn("Player.dll", new[] { "--prefab", "HeroC=" + string.Format(Hero, "PlayerCreator,SphereCollider", script), "--prefab", "HeroO=" + string.Format(Hero, "PlayerOwner", script),
			"--prefab", "HeroP=" + string.Format(Hero, "PlayerProxy", script) }.Concat(Sets).Concat(args).ToArray());

	/// <summary>The same prefab built here, fields set as the Inspector would.</summary>
	void Prefab(string name, string role)
	{
		var go = new GameObject(name) { tag = "Hero" };
		// The object stays inactive for the rest of this method, so no component's Awake runs
		// before the fields below are set.
		go.SetActive(false);
		// Only the part before '/' is used here, so these are the root's components, each resolved
		// to a type by Engine.FindType.
		foreach (string n in string.Format(Hero, role, script).Split('/')[0].Split(',')) go.AddComponent(Engine.FindType(n));
		var skill = new GameObject("Skill");
		skill.transform.parent = go.transform;
		// Splitting on the Skill= marker rather than on '/' drops that prefix, leaving just the
		// child's component list.
		foreach (string n in string.Format(Hero, role, script).Split("Skill=")[1].Split(',')) skill.AddComponent(Engine.FindType(n));
		var a = go.GetComponent<NetAttributesController>();
		a.Wrapper = go.GetComponent<NetFSMWrapper>();
		a.behavior = go.GetComponent<PlayMakerFSM>();
		(a.heroStats = go.GetComponent<HeroStats>()).hpMax = 100;
		a.NetHealthManager = go.GetComponent<NetHealthManager>();
		// Six skill slots and three item slots, the same lengths as the comma lists the peers
		// receive.
		a.cooldownSkills = new float[6]; a.cooldownToCast = new float[6]; a.cooldownBar = new UIProgressBar[6];
		a.cooldownItems = a.cooldownToUseItem = new float[3];
		var c = go.GetComponent<NetSkillController>();
		c.skill = new[] { skill };
		// Slot 0 at level 1 matches skillLevels=1,0,0,0,0,0 on the peers; it is the slot both
		// casting tests use.
		c.skillLevels[0] = 1;
		// Only the role passed in adds PlayerOwner or PlayerProxy, so for each call in these tests
		// just one of these two assignments applies.
		if (go.GetComponent<PlayerOwner>()) go.GetComponent<PlayerOwner>().Fsm = a.behavior;
		if (go.GetComponent<PlayerProxy>()) go.GetComponent<PlayerProxy>().Fsm = a.behavior;
		skill.GetComponent<NetSkill>().positionType = NetSkill.typePosition.HeroLocal;
		skill.GetComponent<NetSkill>().sName = "Flame of Hope";
		// The script field decides which branch fills the skill's own fields. A script with
		// neither component leaves them as added.
		if (skill.GetComponent<NetPhoenixFlameOfHope>() is NetPhoenixFlameOfHope s)
		{
			s.explosion = skill.GetComponent<Animation>();
			s.effectTexture = new Material[2]; s.buffDuration = new[] { 3f }; s.cooldown = new[] { 5f };
		}
		else if (skill.GetComponent<NetSoultakerSacrificialDagger>() is NetSoultakerSacrificialDagger d)
		{
			skill.GetComponent<NetSkill>().positionType = NetSkill.typePosition.Opponent;
			// One Fx transform fills all five effect fields, just as the peers' --set values name
			// the Fx prefab for each of them.
			d.shot = d.hitEffect = d.enemyEffect = d.casterEffect = d.attackPivot = new GameObject("Fx", typeof(Animation), typeof(ParticleEmitter)).transform;
			d.cooldown = new[] { 5f }; d.minDistance = 1; d.effectDuration = new[] { 1f }; d.effectTimes = 0.5f;
			a.heroStats.attackRange = 10;
			// A tap meets a unit's body, a child of the unit.
			new GameObject("Body").AddComponent<SphereCollider>().transform.parent = go.transform;
		}
		// Registers the inactive object under the name the server receives as ownerPrefab or
		// proxyPrefab, so HeroO and HeroP resolve in this process too.
		Resources.Register(name, go);
	}

	/// <summary>
	/// Runs once with casting allowed and once with disableSkills set on the server only; Prefab
	/// here sets no such field on Ann's side.
	/// </summary>
	[Theory, InlineData(false), InlineData(true)]
	public void OwnersCastRunsOnTheServerAndTheProxiesUntilTheTimeIsOverUnlessTheServerRefusesIt(bool stunned)
	{
		int port = FreePort();
		// casts[0] counts the server's lines announcing Ann's cast and casts[1] counts Bob's, each
		// raised from that process's output handler.
		int[] casts = new int[2];
		// matchTimer=4 gives the match an end, which the final check waits for through
		// init.matchOver; timeToBonus=99 is set well above it.
		var server = Peer("GameServer", "--set", "NetAttributesController.disableSkills=" + stunned, "--set", "GameServer.port=" + port, "--set", "GameServer.totalPlayersToConnect=2", "--set", "GameServer.creatorPrefab=HeroC", "--set", "GameServer.ownerPrefab=HeroO", "--set", "GameServer.proxyPrefab=HeroP",
			"NetAIStats", "--set", "NetAIStats.matchTimer=4", "--set", "NetAIStats.timeToBonus=99");
		// Registering prefabs and connecting must wait until the server reports it is listening on
		// this port.
		Assert.True(Until(() => PeerSaid("initialized on port " + port), 60));
		Prefab("HeroO", "PlayerOwner");
		Prefab("HeroP", "PlayerProxy");
		new GameObject("Client").AddComponent<GameClient>().Connect("localhost", port, "Ann", "Blue");
		var init = new GameObject().AddComponent<NetSceneInitializer>();
		var bob = Peer("GameClient", "--set", "GameClient.quickHost=localhost", "--set", "GameClient.quickPort=" + port, "--set", "LobbyClient.playerName=Bob", "--set", "LobbyClient.team=Red");
		// A handler counts every matching line, so a repeated announcement would push a count
		// above one.
		server.OutputDataReceived += (o, e) => { if (e.Data?.Contains("Ann uses Flame of Hope") == true) casts[0]++; };
		bob.OutputDataReceived += (o, e) => { if (e.Data?.Contains("Ann uses Flame of Hope") == true) casts[1]++; };
		Assert.True(Until(() => PeerSaid("Bob: all players are in"), 60));
		var hero = Object.FindObjectOfType<PlayerOwner>().GetComponent<NetAttributesController>();
		hero.SendMessage("UseSkill", 0);
		// The owner goes to Using at once and starts the cooldown of 5 set on the prefab, checked
		// to one decimal place.
		Assert.Equal(NetSkillController.state.Using, hero.skillController.skillState[0]);
		Assert.Equal(5, hero.cooldownToCast[0], 1);
		// A hero stunned on the server: the owner hears the refusal and the skill runs neither there nor on Bob's proxy.
		if (stunned)
		{
			var output = new System.IO.StringWriter();
			// Console output is captured from here on, so a PlayerOwner stack trace raised during
			// the refusal shows up in the last check.
			System.Console.SetOut(output);
			hero.networkView.RPC("TryUseItem", uLink.RPCMode.Server, 0);
			// The refusal must bring slot 0 on the owner back to Ready within 30.
			Assert.True(Until(() => hero.skillController.skillState[0] == NetSkillController.state.Ready, 30));
			// Waits 3 for a cast line from the server or Bob; Until must return false, meaning
			// none arrived.
			Assert.False(Until(() => casts[0] + casts[1] > 0, 3));
			Assert.DoesNotContain("at PlayerOwner", output.ToString());
			return;
		}
		// The server and Bob's proxy of Ann run the skill; the server's buff at its second pass comes back.
		Assert.True(Until(() => casts[1] == 1, 30));
		// 110 is the prefab's hpMax of 100 plus the HealthBuff effectBuffValue of 10.
		Assert.True(Until(() => hero.hpMax == 110, 30));
		// Each count is exactly one, so the server and Bob each ran the cast once.
		Assert.Equal(new[] { 1, 1 }, casts);
		Assert.True(Until(() => init.matchOver, 30));
		// No peer output may contain RefreshHPLabel at any point during the match.
		Assert.False(PeerSaid("RefreshHPLabel"));
	}

	[Fact]
	public void OwnersTapOnAnOpponentGoesToTheServerAndTheProxies()
	{
		int port = FreePort();
		// Swaps the skill script, so Peer and Prefab below give the Skill child the dagger, a
		// SkillEffectManager, a BoxCollider and an AudioSource.
		script = "NetSoultakerSacrificialDagger,SkillEffectManager,BoxCollider,AudioSource";
		// The dagger's field values and the NetSkill and NetSkillEffect overrides, each after a
		// --set, then the Fx prefab those fields name. An effectHealthValue of -10 on EnemyTeam
		// takes Bob from 100 to the 90 checked later.
		string[] dagger = new[] { "cooldown=5", "minDistance=1", "effectDuration=1", "effectTimes=0.5", "shot=Fx", "hitEffect=Fx", "enemyEffect=Fx", "casterEffect=Fx", "attackPivot=Fx" }
			.Select(f => "NetSoultakerSacrificialDagger." + f).Concat(new[] { "NetSkill.positionType=Opponent", "NetSkill.sName=Dagger", "NetSkillEffect.effectHealthValue=-10",
			"NetSkillEffect.targetType=EnemyTeam", "BoxCollider.isTrigger=true" }).SelectMany(s => new[] { "--set", s }).Concat(new[] { "--prefab", "Fx=Animation,ParticleEmitter" }).ToArray();
		// Three players this time: Ann here, plus the Red clients Bob and Cid.
		Peer(dagger.Concat(new[] { "GameServer", "--set", "GameServer.port=" + port, "--set", "GameServer.totalPlayersToConnect=3", "--set", "GameServer.creatorPrefab=HeroC",
			"--set", "GameServer.ownerPrefab=HeroO", "--set", "GameServer.proxyPrefab=HeroP" }).ToArray());
		Assert.True(Until(() => PeerSaid("initialized on port " + port), 60));
		Prefab("HeroO", "PlayerOwner");
		Prefab("HeroP", "PlayerProxy");
		var cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 20, 0);
		// The camera sits 20 above the origin, turned 90 about x to look straight down, so
		// WorldToScreenPoint of a unit's position lands on that unit for the tap.
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		new GameObject("Client").AddComponent<GameClient>().Connect("localhost", port, "Ann", "Blue");
		System.Func<string, System.Diagnostics.Process> red = name => Peer(dagger.Concat(new[] { "GameClient", "--set", "GameClient.quickHost=localhost", "--set", "GameClient.quickPort=" + port,
			"--set", "LobbyClient.playerName=" + name, "--set", "LobbyClient.team=Red" }).ToArray());
		var bob = red("Bob");
		red("Cid");
		int proxyCasts = 0;
		bob.OutputDataReceived += (o, e) => { if (e.Data?.Contains("Ann uses Dagger") == true) proxyCasts++; };
		Assert.True(Until(() => PeerSaid("Bob: all players are in") && PeerSaid("Cid: all players are in"), 60));
		var hero = Object.FindObjectOfType<PlayerOwner>().GetComponent<NetAttributesController>();
		// Sorted by userName, so foes[0] is Bob and foes[1] is Cid.
		var foes = Object.FindObjectsOfType<PlayerProxy>().Select(p => p.GetComponent<NetAttributesController>()).OrderBy(u => u.userName).ToArray();
		var enemy = foes[0];
		// Bob away from Ann and Cid (held till the server's states agree), as the owner's camera sees him.
		enemy.networkView.RPC("Teleport", uLink.RPCMode.Server, Vector3.forward * 6);
		int held = 0;
		// held rises only on checks that find Bob at the target and is never reset, so the wait
		// passes at the 31st such check within 10.
		Assert.True(Until(() => enemy.transform.position == Vector3.forward * 6 && ++held > 30, 10));
		// Puts Bob, in this process only, on the camera layer that a tap on a Red opponent selects
		// by.
		enemy.gameObject.layer = LayerMask.NameToLayer("MainCameraRed");
		hero.SendMessage("UseSkill", 0);
		Input.mousePosition = cam.WorldToScreenPoint(enemy.transform.position);
		// Mouse down for one frame, then up for one frame: a single tap at Bob's screen point.
		foreach (bool down in new[] { true, false }) { Input.SetMouseButton(0, down); Frames(1); }
		Assert.Equal(NetSkillController.state.Using, hero.skillController.skillState[0]);
		// The server's dagger reaches Bob's health, not Cid's beside Ann; Bob's proxy of Ann runs it without a fault.
		Assert.True(Until(() => enemy.hpCurrent == 90, 30));
		Assert.True(Until(() => proxyCasts == 1, 10));
		// Waits 2 for a stack trace line naming the dagger script; Until must return false.
		Assert.False(Until(() => PeerSaid("at NetSoultakerSacrificialDagger"), 2));
		// Cid was never moved from beside Ann and keeps all 100 health.
		Assert.Equal(100, foes[1].hpCurrent);
	}

	[Fact]
	public void StoreOpensAtTheMatchStartSellsThroughTheServerAndTheUsedItemComesBack()
	{
		int port = FreePort();
		// The server also runs a store selling Potion, sets each item's quantity to 2 and gives
		// heroes 50 orbs; one player is enough.
		Peer("--prefab", "Potion=NetSkill,Item", "--prefab", "Bg=GUIText", "MultiPlayerStoreManager", "--set", "MultiPlayerStoreManager.background=Bg", "--set", "MultiPlayerStoreManager.inGameStoreItems=Potion",
			"--set", "NetSkill.itemQuantity=2", "--set", "NetAttributesController.currOrbs=50", "GameServer", "--set", "GameServer.port=" + port, "--set", "GameServer.totalPlayersToConnect=1",
			"--set", "GameServer.creatorPrefab=HeroC", "--set", "GameServer.ownerPrefab=HeroO", "--set", "GameServer.proxyPrefab=HeroP");
		Assert.True(Until(() => PeerSaid("initialized on port " + port), 60));
		Prefab("HeroO", "PlayerOwner");
		Prefab("HeroP", "PlayerProxy");
		// Ann's store as the scene holds it: an in-match entry, the list that builds its buttons, three slots.
		var entry = Issue14ItemTests.Make("Entry", "Default", g => g.AddComponent<GUIText>(), typeof(ItemTemplateInGame), typeof(InGameItemStoreButton)).GetComponent<ItemTemplateInGame>();
		entry.button = entry.GetComponent<InGameItemStoreButton>();
		// Starts empty, so the later check shows that the store filled in its name.
		entry.sName = "";
		var button = Issue14ItemTests.Make("Template", "Default", g => { }, typeof(ItemTemplateInGame_MP), typeof(MultiplayerItemStoreButton)).GetComponent<MultiplayerItemStoreButton>();
		(button.template = button.GetComponent<ItemTemplateInGame_MP>()).button = button;
		var store = Issue14ItemTests.Make("Store", "Default", go => {
			entry.transform.parent = go.transform;
			var list = new GameObject("List").AddComponent<NetItemInformationInGame>();
			list.itemTemplate = button.gameObject;
			list.transform.parent = go.transform;
		}, typeof(MultiPlayerStoreManager)).GetComponent<MultiPlayerStoreManager>();
		// Three slots, one GUIText each; the purchase below goes into slot 1, and that slot's text
		// shows the quantity.
		store.itemSlots = new[] { 0, 1, 2 }.Select(i => new GameObject().AddComponent<GUIText>().transform).ToList();
		store.notEnoughCash = new GameObject().AddComponent<PopUpFrame>();
		store.notEnoughCash.gameObject.SetActive(false);
		// The local store sells a single ItemHealth, priced 30 according to the checks below.
		store.inGameStoreItems = new List<GameObject> { Issue14ItemTests.ItemPrefab(typeof(ItemHealth), Issue14ItemTests.Heal) };
		new GameObject("OrbLabel").AddComponent<GUIText>();
		new GameObject().AddComponent<NetInputController>();
		new GameObject("Client").AddComponent<GameClient>().Connect("localhost", port, "Ann", "Blue");
		// The match start opens the store and gives its in-match entry the store's item.
		Assert.True(Until(() => { store.OpenStore(); return store.isOpened; }, 60));
		var item = store.GetComponentInChildren<ItemTemplateInGame_MP>();
		Assert.Equal(("ItemHealth", 30, "ItemHealth"), (item.sName, item.iPrice, entry.sName));
		ItemInformation.gold = 40;
		entry.BuyProduct();
		// Gold path: 40 minus the price of 30 leaves 10.
		Assert.Equal(10, ItemInformation.gold);
		var hero = Object.FindObjectOfType<PlayerOwner>().GetComponent<NetAttributesController>();
		var c = hero.skillController;
		item.BuyProduct();
		// The hero's local orbs are not yet set here, so this buy opens the not-enough-cash popup.
		Assert.True(store.notEnoughCash.gameObject.activeSelf);
		hero.currOrbs = 50;
		store.OnSelectItemSlot(1);
		item.BuyProduct();
		// The server's sale comes back here: slot 1 shows the quantity of 2, and orbs fall from 50
		// by the price of 30 to 20.
		Assert.True(Until(() => store.itemSlots[1].guiText.text == "2" && hero.currOrbs == 20, 30));
		c.UseItem(1);
		// Using the item grays it and puts it into cooldown, which must then run out to Ready.
		Assert.True(Until(() => c.itemInGray[1] && c.itemState[1] == NetSkillController.state.InCooldown, 30));
		Assert.True(Until(() => c.itemState[1] == NetSkillController.state.Ready, 30));
	}
}
