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

	static GameObject Body(string layer, string tag, float x, float radius)
	{
		GameObject go = Obj(layer + tag, null, x);
		go.tag = tag;
		go.SetActive(false);
		go.AddComponent<SphereCollider>().radius = radius;
		go.GetComponent<SphereCollider>().isTrigger = radius > 1;
		return go;
	}

	// A unit as its prefab holds it.
	static AttributesController Unit(string layer, Type type, string tag, float x, float radius = 0.5f)
	{
		GameObject go = Body(layer, tag, x, radius);
		var a = go.AddComponent<AttributesController>();
		a.healthManager = go.AddComponent<HealthManager>();
		a.healthManager.healthBar = go.AddComponent<UIProgressBar>();
		a.healthManager.barRenderer = new Renderer[0];
		a.behavior = go.AddComponent<PlayMakerFSM>();
		a.soundEffect = go.AddComponent<AudioSource>();
		a.myStringLayer = layer; a.characterType = type; a.hpMax = 100; a.xpNextLevel = 1000;
		a.cooldownSkills = a.cooldownToCast = new float[0]; a.cooldownBar = new UIProgressBar[0];
		a.heroRenderer = new List<Renderer>();
		a.heroStats = go.AddComponent<HeroStats>(); a.heroStats.hpMax = 100;
		go.SetActive(true);
		return a;
	}

	static NetAttributesController NetUnit(string layer, Type type, string tag, float x, float radius = 0.5f)
	{
		GameObject go = Body(layer, tag, x, radius);
		go.AddComponent<uLinkNetworkView>();
		var a = go.AddComponent<NetAttributesController>();
		a.NetHealthManager = go.AddComponent<NetHealthManager>();
		a.NetHealthManager.healthBar = go.AddComponent<UIProgressBar>();
		a.NetHealthManager.barRenderer = new Renderer[0];
		a.behavior = go.AddComponent<PlayMakerFSM>();
		a.soundEffect = go.AddComponent<AudioSource>();
		a.myStringLayer = layer; a.characterType = (NetAttributesController.CharacterType)type; a.hpMax = 100; a.xpNextLevel = 1000;
		a.cooldownSkills = a.cooldownToCast = a.cooldownItems = a.cooldownToUseItem = new float[0];
		a.heroRenderer = new List<Renderer>();
		a.heroStats = go.AddComponent<HeroStats>(); a.heroStats.hpMax = 100;
		go.SetActive(true);
		return a;
	}

	static object F(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

	static GameObject Part(GameObject owner) { var go = Obj("Part", owner.transform); go.AddComponent<AudioSource>(); return go; }

	// Two lanes (waypoints at x = 10 and 20), four spawn point groups at x = 0.
	static void Map(System.Action<GameObject, GameObject[], int> lane)
	{
		Transform lanes = Obj("Lanes").transform, spawns = Obj("SpawnPoints").transform;
		for (int n = 0; n < 2; n++)
		{
			GameObject l = Obj(n == 0 ? "LaneA" : "LaneB", lanes);
			l.SetActive(false);
			var w = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				w[i] = Obj("W" + i, l.transform, 10 + 10 * i);
				w[i].AddComponent<SphereCollider>().isTrigger = true;
			}
			lane(l, w, n);
			l.SetActive(true);
		}
		foreach (string s in new[] { "LaneBlueA", "LaneBlueB", "LaneRedA", "LaneRedB" }) Obj("P", Obj(s, spawns).transform);
	}

	[Fact]
	public void TowerShootsMinionsFirstThenHeroAttackingAHeroAndFallsAtZero()
	{
		new GameObject().AddComponent<AIStats>();
		AttributesController t = Unit("BlueStructures", Type.Tower, "Tower", 0, 10);
		var tower = t.gameObject.AddComponent<TowerBehaviour>();
		tower.Shooter = Part(t.gameObject).transform; tower.radial = Obj("R"); tower.healthBar = Obj("H"); tower.towerStatic = Obj("S");
		tower.towerAnim = Part(t.gameObject); tower.towerAnim.AddComponent<Animation>().clip = new AnimationClip();
		tower.lstAmmunition.Add(Obj("Ammo").AddComponent<Ammunition>());
		tower.damage = 30; tower.shootingInterval = 1;
		AttributesController minion = Unit("RedSide", Type.Minion, "Minion", 3), hero = Unit("RedSide", Type.Hero, "Hero", 5);
		AttributesController friend = Unit("BlueSide", Type.Hero, "Hero", 6);
		t.SendMessage("AwakeCharacter");
		Frames(51);
		Assert.Equal(minion.transform, tower.mainTarget);
		Assert.Equal(70, minion.hpCurrent);
		Assert.Equal(100, hero.hpCurrent);
		hero.target = friend.gameObject;
		Frames(55);
		Assert.Equal(hero.transform, tower.mainTarget);
		Assert.Equal(70, hero.hpCurrent);
		t.SetCurrentHealth(-100, true);
		Frames(1);
		Assert.False(tower.towerStatic.activeSelf);
		Assert.True(tower.towerAnim.activeSelf);
		Frames(60);
		Assert.Equal(70, minion.hpCurrent);
	}

	[Fact]
	public void WavesSpawnOnLanesAndWaypointsPassMinionsOn()
	{
		var stats = new GameObject().AddComponent<AIStats>();
		stats.blueMinionsInLaneA = new List<AttributesController>(); stats.blueMinionsInLaneB = new List<AttributesController>();
		stats.redMinionsInLaneA = new List<AttributesController>(); stats.redMinionsInLaneB = new List<AttributesController>();
		stats.blueNexus = Unit("BlueStructures", Type.Source, "Untagged", -50); stats.redNexus = Unit("RedStructures", Type.Source, "Untagged", 50);
		Map((l, w, n) =>
		{
			foreach (GameObject p in w) p.AddComponent<LaneWaypoint>().laneNumber = n;
			var c = l.AddComponent<LaneWaypointController>();
			c.blueWaypoints = w; c.redWaypoints = new[] { w[1], w[0] };
		});
		var pool = new List<AttributesController>();
		foreach (string side in new[] { "BlueSide", "BlueSide", "RedSide" }) { pool.Add(Unit(side, Type.Minion, "Minion", -100)); pool[^1].readyToSpawn = true; }
		var spawner = new GameObject().AddComponent<SpawnMinion>();
		spawner.maxMinions = 1; spawner.timerToSpawn = 1; spawner.canTimerSpawn = true;
		Frames(55);
		AttributesController blueA = stats.blueMinionsInLaneA[0];
		Assert.Equal(1, stats.blueMinionsInLaneB.Count);
		Assert.Equal(pool[2], stats.redMinionsInLaneA[0]);
		Assert.Equal(Vector3.zero, blueA.transform.position);
		Assert.Equal(LayerMask.NameToLayer("BlueSide"), blueA.gameObject.layer);
		PlayMakerFSM fsm = blueA.behavior;
		Assert.Equal("W0", fsm.FsmVariables.GetFsmGameObject("target").Value.name);
		blueA.transform.position = new Vector3(20, 0, 0);
		Frames(2);
		Assert.Equal(0, blueA.laneWayPoint);
		blueA.transform.position = new Vector3(10, 0, 0);
		Frames(2);
		Assert.Equal("W1", fsm.FsmVariables.GetFsmGameObject("target").Value.name);
		Assert.Contains("Find Minions", fsm.Fsm.Events);
		blueA.transform.position = new Vector3(20, 0, 0);
		Frames(2);
		Assert.Equal(stats.redNexus.gameObject, fsm.FsmVariables.GetFsmGameObject("target").Value);
		blueA.SetCurrentHealth(-100, true);
		spawner.EnableSpawn(false);
		Frames(50);
		Assert.True(blueA.readyToSpawn);
		spawner.EnableSpawn(true);
		Frames(50);
		Assert.False(blueA.readyToSpawn);
	}

	[Fact]
	public void NetWaveSpawnsCreatorsAfterTheMatchStarts()
	{
		var stats = new GameObject().AddComponent<NetAIStats>();
		stats.blueMinionsInLaneA = new List<NetAttributesController>(); stats.blueMinionsInLaneB = new List<NetAttributesController>();
		stats.redMinionsInLaneA = new List<NetAttributesController>(); stats.redMinionsInLaneB = new List<NetAttributesController>();
		Map((l, w, n) => { var c = l.AddComponent<NetLaneWaypointController>(); c.blueWaypoints = c.redWaypoints = w; });
		var spawner = new GameObject().AddComponent<NetSpawnMinion>();
		Transform prefabs = Obj("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		spawner.blueMinionCreator = NetUnit("BlueSide", Type.Minion, "Minion", 0).gameObject;
		spawner.redMinionCreator = NetUnit("RedSide", Type.Minion, "Minion", 0).gameObject;
		spawner.blueMinionCreator.transform.parent = spawner.redMinionCreator.transform.parent = prefabs;
		spawner.maxMinions = 1; spawner.secondsBeforeInitialMinionInstantiate = 1; spawner.timerToSpawn = 100;
		Frames(1);
		spawner.OnStartMatch();
		Frames(49);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Minion"));
		Frames(2);
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Minion").Length);
		NetAttributesController blueA = stats.blueMinionsInLaneA[0];
		Assert.Equal(LayerMask.NameToLayer("BlueSide"), blueA.gameObject.layer);
		Assert.Equal("W0", blueA.behavior.FsmVariables.GetFsmGameObject("target").Value.name);
		Assert.NotEqual(0, blueA.GetComponent<uLinkNetworkView>().viewID.id);
	}

	[Fact]
	public void AltarHealsItsOwnTeamOnly()
	{
		new GameObject().AddComponent<AIStats>();
		GameObject altar = Body("Default", "Untagged", 0, 5);
		var regen = altar.AddComponent<AltarRegeneration>();
		regen.effectFrequency = 1; regen.effectHP = 10;
		altar.SetActive(true);
		AttributesController blue = Unit("BlueSide", Type.Hero, "Hero", 1), red = Unit("RedSide", Type.Hero, "Hero", 2);
		blue.SetCurrentHealth(-50, true); red.SetCurrentHealth(-50, true);
		Frames(55);
		Assert.Equal(60, blue.hpCurrent);
		Assert.Equal(50, red.hpCurrent);
	}

	[Fact]
	public void KillsCountAndShareWithTheKillersTeamInRangeAndEnemyLevelsOnTimer()
	{
		var stats = new GameObject().AddComponent<AIStats>();
		stats.xpPerMinion = 20; stats.goldPerMinion = 10; stats.timeToBonus = 1; stats.matchTimer = 60;
		stats.redMinionsInLaneB = new List<AttributesController>(); stats.redTowers = new List<AttributesController>();
		stats.redHeros = new AttributesController[0]; stats.redNexus = Unit("RedStructures", Type.Source, "Untagged", 50);
		AttributesController killer = Unit("BlueSide", Type.Hero, "Hero", 0), near = Unit("BlueSide", Type.Hero, "Hero", 3), far = Unit("BlueSide", Type.Hero, "Hero", 30);
		killer.viewRange = near.viewRange = far.viewRange = 10;
		AttributesController minion = Unit("RedSide", Type.Minion, "Minion", 1);
		stats.redMinionsInLaneA = new List<AttributesController> { minion };
		Frames(1);
		stats.OnStartMatch();
		minion.myLastOpponent = killer.gameObject;
		minion.SetCurrentHealth(-100, true);
		Assert.Equal(20, killer.xpCurrent);
		Assert.Equal(20, near.xpCurrent);
		Assert.Equal(10, near.gold);
		Assert.Equal(0, far.xpCurrent);
		Assert.Equal(1, F(stats, "matchDeadRedMinion"));
		stats.SetSkillCast(2);
		Assert.Equal(1, ((int[])F(stats, "matchSkillCast"))[2]);
		Frames(52);
		Assert.Equal(1, minion.levelCurrent);
		Assert.Equal(1, stats.redNexus.levelCurrent);
		Assert.Equal(59, F(stats, "timeCount"));
	}

	[Fact]
	public void DestroyedSourceEndsTheMatchWithVictoryAndBonusAndQuitCleans()
	{
		var stats = new GameObject().AddComponent<NetAIStats>();
		stats.blueTowers = new List<NetAttributesController>(); stats.redTowers = new List<NetAttributesController>();
		stats.goldDominance = 100; stats.goldInvincibility = 50;
		var init = Obj("Init").AddComponent<NetSceneInitializer>();
		init.hudCamera = Obj("Hud");
		GUIText label = Obj("Message", init.hudCamera.transform).AddComponent<GUIText>();
		Map((l, w, n) => { });
		new GameObject().AddComponent<NetSpawnMinion>();
		var loading = new GameObject();
		loading.AddComponent<UIPanelManager>(); loading.AddComponent<LoadingManager>();
		var nexus = new List<NetNexus>();
		foreach (string side in new[] { "BlueStructures", "RedStructures" })
		{
			NetAttributesController source = NetUnit(side, Type.Source, "Untagged", 0);
			nexus.Add(source.gameObject.AddComponent<NetNexus>());
			nexus[^1].sourceStatic = Obj("Static"); nexus[^1].sourceAnim = Obj("Anim");
			nexus[^1].nexusDestroyedAudio = Part(source.gameObject).GetComponent<AudioSource>();
			nexus[^1].nexusDestroyedAudio.clip = new AudioClip();
		}
		stats.blueNexus = nexus[0].GetComponent<NetAttributesController>();
		NetAttributesController hero = NetUnit("BlueSide", Type.Hero, "Hero", 5);
		Frames(1);
		stats.SetHero(hero);
		hero.isPlayer = true; hero.gold = 30; init.isClient = true;
		nexus[1].GetComponent<NetAttributesController>().SetCurrentHealth(-1000, -1, true, true);
		Frames(2);
		Assert.True(nexus[1].sourceAnim.activeSelf);
		Assert.False(nexus[1].sourceStatic.activeSelf);
		Assert.Equal(1, F(stats, "globalMatchWins"));
		Frames(55);
		Assert.True(init.matchOver);
		Assert.Equal("Victory", label.text);
		Assert.Equal(180, init.cash);
		init.QuitMatch();
		Frames(1);
		Assert.True(hero.gameObject == null);
	}
}
