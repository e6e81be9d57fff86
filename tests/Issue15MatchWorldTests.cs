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
	public void NetTowerDamagesOnTheServer()
	{
		new GameObject().AddComponent<NetAIStats>();
		NetAttributesController t = NetUnit("RedStructures", Type.Tower, "Tower", 0, 10);
		var tower = t.gameObject.AddComponent<NetTowerBehaviour>();
		tower.minionsTargets = new List<Transform>(); tower.heroesTargets = new List<Transform>(); tower.lstAmmunition = new List<NetAmmunition>();
		tower.Shooter = Part(t.gameObject).transform; tower.towerAnim = Part(t.gameObject); tower.damage = 25;
		NetAttributesController minion = NetUnit("BlueSide", Type.Minion, "Minion", 4);
		t.SendMessage("AwakeCharacter");
		Frames(60);
		Assert.Equal(minion.transform, tower.mainTarget);
		Assert.Equal(75, minion.hpCurrent);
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
}
