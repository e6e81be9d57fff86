/*
 * Plays out match-wide behaviour of the offline and networked game scripts: towers, minion waves
 * along lane waypoints, the healing altar, kill rewards with level timers, and a match's end. Body
 * builds a unit's common parts inactive. Unit and NetUnit add the offline or networked attribute
 * controller, fill its empty collections through Empty and only then activate the unit, so
 * start-up code sees the set values. Map lays out the lanes and spawn points the wave tests rely
 * on, and F reads private counters by reflection for the assertions.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using Type = AttributesController.CharacterType;

public class Issue15MatchWorldTests : World
{
	static GameObject Obj(string name, Transform parent = null, float x = 0)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, 0, 0);
		return go;
	}

	// A unit as its prefab holds it (a trigger when its radius is a range).
	static GameObject Body(string layer, Type type, float x, float radius, out PlayMakerFSM fsm)
	{
		GameObject go = Obj(layer, null, x);
		// Sources are left untagged; every other type is tagged with its enum name, such as Tower
		// or Minion.
		go.tag = type == Type.Source ? "Untagged" : type.ToString();
		go.SetActive(false);
		// A radius above 1, such as a tower's 10, makes the collider a trigger that senses units
		// in range; a plain 0.5 body stays solid.
		var c = go.AddComponent<SphereCollider>(); c.radius = radius; c.isTrigger = radius > 1;
		fsm = go.AddComponent<PlayMakerFSM>();
		go.AddComponent<AudioSource>();
		go.AddComponent<HeroStats>().hpMax = 100;
		return go;
	}

	static AttributesController Unit(string layer, Type type, float x, float radius = 0.5f)
	{
		GameObject go = Body(layer, type, x, radius, out PlayMakerFSM fsm);
		var a = Empty(go.AddComponent<AttributesController>());
		a.healthManager = Empty(go.AddComponent<HealthManager>()); a.healthManager.healthBar = go.AddComponent<UIProgressBar>();
		a.behavior = fsm; a.soundEffect = go.audio; a.heroStats = go.GetComponent<HeroStats>();
		a.myStringLayer = layer; a.characterType = type; a.hpMax = 100; a.xpNextLevel = 1000;
		go.SetActive(true);
		return a;
	}

	static NetAttributesController NetUnit(string layer, Type type, float x, float radius = 0.5f)
	{
		GameObject go = Body(layer, type, x, radius, out PlayMakerFSM fsm);
		go.AddComponent<uLinkNetworkView>();
		var a = Empty(go.AddComponent<NetAttributesController>());
		a.NetHealthManager = Empty(go.AddComponent<NetHealthManager>()); a.NetHealthManager.healthBar = go.AddComponent<UIProgressBar>();
		a.behavior = fsm; a.soundEffect = go.audio; a.heroStats = go.GetComponent<HeroStats>();
		// The networked controller has its own CharacterType enum; the cast carries the offline
		// value across by number.
		a.myStringLayer = layer; a.characterType = (NetAttributesController.CharacterType)type; a.hpMax = 100; a.xpNextLevel = 1000;
		go.SetActive(true);
		return a;
	}

	// Unity gives a component's public arrays and lists as empty ones.
	static T Empty<T>(T c)
	{
		// Only public fields that are still null and are arrays or generic types get a value.
		// Arrays become length 0, and generic types come from their parameterless constructor,
		// such as a new empty List<T>.
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType))
				f.SetValue(c, f.FieldType.IsArray ? System.Array.CreateInstance(f.FieldType.GetElementType(), 0) : System.Activator.CreateInstance(f.FieldType));
		return c;
	}

	/// <summary>
	/// Reads a private instance field by name. A wrong name makes GetField return null and the call
	/// throw.
	/// </summary>
	static object F(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	static GameObject Part(GameObject owner) { var go = Obj("Part", owner.transform); go.AddComponent<AudioSource>().clip = new AudioClip(); return go; }
	/// <summary>
	/// Name of the object held in the FSM's "target" variable, which is the waypoint a minion heads
	/// for.
	/// </summary>
	static string Target(PlayMakerFSM fsm) => fsm.FsmVariables.GetFsmGameObject("target").Value.name;

	// Two lanes with waypoints W0 (x = 10) and W1 (x = 20), four spawn point groups at x = 0.
	static void Map(bool net)
	{
		Transform lanes = Obj("Lanes").transform, spawns = Obj("SpawnPoints").transform;
		for (int n = 0; n < 2; n++)
		{
			GameObject l = Obj(n == 0 ? "LaneA" : "LaneB", lanes);
			// The lane stays inactive until its controller has both waypoint arrays, so the
			// controller's start-up sees them.
			l.SetActive(false);
			var w = new[] { Obj("W0", l.transform, 10), Obj("W1", l.transform, 20) };
			foreach (GameObject p in w)
			{
				p.AddComponent<SphereCollider>().isTrigger = true;
				if (net) p.AddComponent<NetLaneWaypoint>().laneNumber = n; else p.AddComponent<LaneWaypoint>().laneNumber = n;
			}
			// Red walks the same lane backwards, W1 then W0.
			var red = new[] { w[1], w[0] };
			if (net) { var c = l.AddComponent<NetLaneWaypointController>(); c.blueWaypoints = w; c.redWaypoints = red; }
			else { var c = l.AddComponent<LaneWaypointController>(); c.blueWaypoints = w; c.redWaypoints = red; }
			l.SetActive(true);
		}
		// Each spawn group holds a single child P at the origin, where spawned minions are
		// expected to stand.
		foreach (string s in new[] { "LaneBlueA", "LaneBlueB", "LaneRedA", "LaneRedB" }) Obj("P", Obj(s, spawns).transform);
	}

	[Fact]
	public void TowerShootsMinionsFirstThenAHeroAttackingAHeroAndFallsAtZero()
	{
		new GameObject().AddComponent<AIStats>();
		// Tower at the origin with a trigger radius of 10, so the minion at x = 3 and the hero at
		// x = 5 are both in range.
		AttributesController t = Unit("BlueStructures", Type.Tower, 0, 10);
		var tower = t.gameObject.AddComponent<TowerBehaviour>();
		tower.Shooter = Part(t.gameObject).transform; tower.radial = Obj("R"); tower.healthBar = Obj("H"); tower.towerStatic = Obj("S");
		tower.towerAnim = Part(t.gameObject); tower.towerAnim.AddComponent<Animation>().clip = new AnimationClip { name = "Fall" };
		tower.lstAmmunition.Add(Obj("Ammo").AddComponent<Ammunition>());
		tower.damage = 30; tower.shootingInterval = 1;
		AttributesController minion = Unit("RedSide", Type.Minion, 3), hero = Unit("RedSide", Type.Hero, 5);
		// 51 frames pass the 1 s interval once. That one 30-damage shot goes to the minion first
		// and takes it from 100 to 70.
		Frames(51);
		Assert.Equal(70, minion.hpCurrent);
		// Once the red hero targets a blue hero, the tower is expected to turn on it, and one more
		// shot brings the hero to 70.
		hero.target = Unit("BlueSide", Type.Hero, 6).gameObject;
		Frames(55);
		Assert.Equal(70, hero.hpCurrent);
		// Health at zero swaps the static tower for the falling animation object.
		t.SetCurrentHealth(-100, true);
		Frames(1);
		Assert.False(tower.towerStatic.activeSelf);
		Assert.True(tower.towerAnim.activeSelf);
	}

	[Fact]
	public void SceneStartWakesNetTowerThatShootsAMinionAlreadyInRange()
	{
		NetAttributesController t = NetUnit("BlueStructures", Type.Tower, 0, 10), minion = NetUnit("RedSide", Type.Minion, 3);
		var tower = Empty(t.gameObject.AddComponent<NetTowerBehaviour>());
		tower.Shooter = Part(t.gameObject).transform; tower.towerAnim = Part(t.gameObject);
		tower.lstAmmunition.Add(Obj("Ammo").AddComponent<NetAmmunition>());
		uLink.Network.InitializeServer(4, FreePort());
		// The server is started on a free port before the scene initializer exists.
		Frames(1);	// the minion is in range before the scene starts
		var init = Obj("Init").AddComponent<NetSceneInitializer>();
		var nexus = NetUnit("BlueStructures", Type.Source, -50).gameObject.AddComponent<NetNexus>();
		nexus.sourceAnim = Obj("Anim");
		init.blueNexus = init.redNexus = nexus;
		// The tower must pick up the minion it already overlaps and damage it within 60 frames.
		Frames(60);
		Assert.True(minion.hpCurrent < 100);
	}

	[Fact]
	public void WavesSpawnOnLanesAndWaypointsPassMinionsOn()
	{
		var stats = Empty(new GameObject().AddComponent<AIStats>());
		stats.blueNexus = Unit("BlueStructures", Type.Source, -50); stats.redNexus = Unit("RedStructures", Type.Source, 50);
		Map(false);
		// Three minions, two blue and one red, parked at x = -100 and marked readyToSpawn for the
		// spawner to place.
		foreach (string side in new[] { "BlueSide", "BlueSide", "RedSide" }) Unit(side, Type.Minion, -100).readyToSpawn = true;
		var spawner = new GameObject().AddComponent<SpawnMinion>();
		spawner.maxMinions = 1; spawner.timerToSpawn = 1; spawner.canTimerSpawn = true;
		// With a 1 s timer and maxMinions 1, blue is expected to have one minion in each lane,
		// standing at the spawn point at the origin and heading for W0.
		Frames(55);
		AttributesController blueA = stats.blueMinionsInLaneA[0];
		Assert.Single(stats.blueMinionsInLaneB);
		Assert.Equal(Vector3.zero, blueA.transform.position);
		Assert.Equal("W0", Target(blueA.behavior));
		// Reaching W0 at x = 10 passes the minion on to W1 within two frames.
		blueA.transform.position = new Vector3(10, 0, 0);
		Frames(2);
		Assert.Equal("W1", Target(blueA.behavior));
		Assert.Contains("Find Minions", blueA.behavior.Fsm.Events);
		// While spawning is off, a killed minion returns to readyToSpawn; it is placed again once
		// spawning is back on.
		blueA.SetCurrentHealth(-100, true);
		spawner.EnableSpawn(false);
		Frames(50);
		Assert.True(blueA.readyToSpawn);
		spawner.EnableSpawn(true);
		Frames(50);
		Assert.False(blueA.readyToSpawn);
	}

	[Fact]
	public void NetWaveInstantiatesCreatorsOnTheServerAfterTheMatchStarts()
	{
		var stats = Empty(new GameObject().AddComponent<NetAIStats>());
		stats.blueNexus = stats.redNexus = NetUnit("BlueStructures", Type.Source, -50);
		Map(true);
		var spawner = new GameObject().AddComponent<NetSpawnMinion>();
		foreach (string side in new[] { "BlueSide", "RedSide" })
		{
			GameObject prefab = NetUnit(side, Type.Minion, 0).gameObject;
			// The prefabs stay inactive, so FindGameObjectsWithTag, which returns only active
			// objects, does not count them.
			prefab.SetActive(false);
			Resources.Register(side, prefab);
		}
		spawner.blueMinionCreator = spawner.blueMinionProxy = Resources.Load("BlueSide") as GameObject;
		spawner.redMinionCreator = spawner.redMinionProxy = Resources.Load("RedSide") as GameObject;
		spawner.maxMinions = 1; spawner.secondsBeforeInitialMinionInstantiate = 1; spawner.timerToSpawn = 100;
		var go = new GameObject();
		// The server object is woken only after its port is set.
		go.SetActive(false);
		go.AddComponent<GameServer>().port = FreePort();
		go.SetActive(true);
		Frames(1);
		go.SendMessage("StartMatch");
		Frames(1);
		// None exist one frame after StartMatch, as the first wave waits one second. Four then
		// appear, one per side and lane.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Minion"));
		Assert.True(Until(() => GameObject.FindGameObjectsWithTag("Minion").Length == 4));
		NetAttributesController blueA = stats.blueMinionsInLaneA[0];
		Assert.Equal("W0", Target(blueA.behavior));
		// A nonzero view id shows that the network assigned the minion a view.
		Assert.NotEqual(0, blueA.GetComponent<uLinkNetworkView>().viewID.id);
	}

	[Fact]
	public void AltarHealsItsOwnTeamOnly()
	{
		new GameObject().AddComponent<AIStats>();
		GameObject altar = Obj("Altar");
		// The radius-5 trigger covers both heroes, at x = 1 and x = 2.
		altar.AddComponent<SphereCollider>().radius = 5; altar.collider.isTrigger = true;
		var regen = altar.AddComponent<AltarRegeneration>();
		regen.effectFrequency = 1; regen.effectHP = 10;
		AttributesController blue = Unit("BlueSide", Type.Hero, 1), red = Unit("RedSide", Type.Hero, 2);
		blue.SetCurrentHealth(-50, true); red.SetCurrentHealth(-50, true);
		// About one 1 s tick of 10 HP: blue goes from 50 to 60, while red stays at 50.
		Frames(55);
		Assert.Equal(60, blue.hpCurrent);
		Assert.Equal(50, red.hpCurrent);
	}

	[Fact]
	public void KillsCountAndShareWithTheKillersTeamInRangeAndEnemyLevelsOnTimer()
	{
		var stats = Empty(new GameObject().AddComponent<AIStats>());
		stats.xpPerMinion = 20; stats.goldPerMinion = 10; stats.timeToBonus = 1; stats.matchTimer = 60;
		AttributesController minion = Unit("RedSide", Type.Minion, 1);
		stats.redMinionsInLaneA.Add(minion); stats.redNexus = Unit("RedStructures", Type.Source, 50);
		AttributesController killer = Unit("BlueSide", Type.Hero, 0), near = Unit("BlueSide", Type.Hero, 3), far = Unit("BlueSide", Type.Hero, 30);
		// View range 10: the hero at x = 3 is within it of the killer at 0, while the one at x =
		// 30 is not.
		killer.viewRange = near.viewRange = far.viewRange = 10;
		Frames(1);
		minion.myLastOpponent = killer.gameObject;
		// The minion's death credits the killer's team within range: 20 xp each to the killer and
		// the near hero, 10 gold to the near hero, nothing to the far one.
		minion.SetCurrentHealth(-100, true);
		Assert.Equal(20, killer.xpCurrent);
		Assert.Equal(20, near.xpCurrent);
		Assert.Equal(10, near.gold);
		Assert.Equal(0, far.xpCurrent);
		Assert.Equal(1, F(stats, "matchDeadRedMinion"));
		// SetSkillCast adds one to slot 2 of the private per-skill tally.
		stats.SetSkillCast(2);
		Assert.Equal(1, ((int[])F(stats, "matchSkillCast"))[2]);
		// 52 frames pass timeToBonus = 1 once. The red minion and red nexus reach level 1, and the
		// 60 s match timer reads 59.
		Frames(52);
		Assert.Equal(1, minion.levelCurrent);
		Assert.Equal(1, stats.redNexus.levelCurrent);
		Assert.Equal(59, F(stats, "timeCount"));
	}

	[Fact]
	public void DestroyedSourceEndsTheMatchInVictoryWithBonusAndQuitCleans()
	{
		var stats = Empty(new GameObject().AddComponent<NetAIStats>());
		stats.goldDominance = 100; stats.goldInvincibility = 50;
		var init = Obj("Init").AddComponent<NetSceneInitializer>();
		init.hudCamera = Obj("Hud");
		GUIText label = Obj("Message", init.hudCamera.transform).AddComponent<GUIText>();
		Map(true);
		new GameObject().AddComponent<NetSpawnMinion>();
		new GameObject().AddComponent<UIPanelManager>().gameObject.AddComponent<LoadingManager>();
		var nexus = new List<NetNexus>();
		foreach (string side in new[] { "BlueStructures", "RedStructures" })
		{
			var n = NetUnit(side, Type.Source, 0).gameObject.AddComponent<NetNexus>();
			n.sourceStatic = Obj("Static"); n.sourceAnim = Obj("Anim"); n.nexusDestroyedAudio = Part(n.gameObject).audio;
			nexus.Add(n);
		}
		stats.blueNexus = nexus[0].GetComponent<NetAttributesController>(); stats.redNexus = nexus[1].GetComponent<NetAttributesController>();
		NetAttributesController hero = NetUnit("BlueSide", Type.Hero, 5);
		Frames(1);
		hero.isPlayer = true; hero.gold = 30; init.isClient = true;
		// The purse is recorded first so the reward can be checked as a difference.
		int purse = ItemInformation.gold;
		// Destroying the red nexus counts as a blue win: the static model gives way to the
		// animation, and the win count becomes 1.
		nexus[1].GetComponent<NetAttributesController>().SetCurrentHealth(-1000, -1, true, true);
		Frames(2);
		Assert.True(nexus[1].sourceAnim.activeSelf);
		Assert.False(nexus[1].sourceStatic.activeSelf);
		Assert.Equal(1, F(stats, "globalMatchWins"));
		Frames(55);
		Assert.Equal("Victory", label.text);
		// The 180 in cash is added to the stored gold purse.
		Assert.Equal(180, init.cash);
		Assert.Equal(purse + 180, ItemInformation.gold);
		// QuitMatch destroys the hero, and a destroyed Unity object compares equal to null.
		init.QuitMatch();
		Frames(1);
		Assert.True(hero.gameObject == null);
	}
}
