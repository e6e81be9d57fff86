/*
 * Tests the character attribute code in single-player and networked form by building characters in
 * code and stepping frames. Unit and NetUnit wire a controller with the health manager, FSM, audio
 * and cooldown arrays it reads, keeping the object inactive until configured; a Hero also gets
 * HeroStats and a spawn point. The tests assert the numbers that follow from armor, XP curves,
 * buffs, healing over time and cooldowns, plus death and respawn, kill credit on a server started
 * in this process with three spawned clients, stun, the near-death screen and how a networked
 * player's departure is recorded.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Type = AttributesController.CharacterType;
using Buff = AttributesController.BuffType;
using Eff = AttributesController.EffectManagement;

public class Issue9AttributesTests : World
{
	// A character as its prefab holds it.
	static AttributesController Unit(string layer, Type type, System.Action<AttributesController> set = null)
	{
		var go = new GameObject(layer + type);
		go.SetActive(false);
		var a = go.AddComponent<AttributesController>();
		a.healthManager = go.AddComponent<HealthManager>();
		a.healthManager.healthBar = new GameObject().AddComponent<UIProgressBar>();
		a.healthManager.barRenderer = new Renderer[] { go.AddComponent<MeshRenderer>() };
		a.behavior = go.AddComponent<PlayMakerFSM>();
		a.soundEffect = a.attackSound1 = go.AddComponent<AudioSource>();
		a.myStringLayer = layer; a.characterType = type;
		// One-element arrays give the character a single skill slot, matching the one cooldown
		// bar.
		a.cooldownSkills = new float[1]; a.cooldownToCast = new float[1]; a.cooldownBar = new[] { new GameObject().AddComponent<UIProgressBar>() };
		a.heroRenderer = new List<Renderer>(); a.resetSkill = new bool[1];
		// Damage 40 against armor 5 is what makes each minion hit cost a hero 35.
		a.hpMax = 100; a.armor = 5; a.damage = 40; a.xpNextLevel = 100; a.xpPowerPerLevel = 1.5f;
		if (type == Type.Hero)
		{
			a.heroStats = go.AddComponent<HeroStats>();
			a.heroStats.hpMax = 100; a.heroStats.armor = 5; a.heroStats.damage = 20;
			a.heroStats.hpMaxIncreasePerLevel = 10; a.heroStats.damageIncreasePerLevel = 2;
			// The spawn point sits at the origin, where a respawned hero is expected.
			a.spawnPoint = new GameObject("Spawn").transform;
		}
		set?.Invoke(a);
		go.SetActive(true);
		return a;
	}

	[Fact]
	public void DamageLessArmorKillsRewardsKillerAndHeroRespawns()
	{
		var stats = new GameObject().AddComponent<AIStats>();
		stats.xpPerHero = 50; stats.goldPerHero = 30;
		AttributesController hero = Unit("BlueSide", Type.Hero);
		AttributesController minion = Unit("RedSide", Type.Minion, a => a.target = hero.gameObject);
		minion.Attack(0, false);
		// 40 damage less 5 armor leaves 100 - 35 = 65.
		Assert.Equal(100 - 35, hero.hpCurrent);
		hero.isInvincible = true;
		minion.Attack(0, false);
		// Under invincibility the minion's hit does nothing, but this direct change still takes
		// 10, from 65 to 55.
		hero.SetCurrentHealth(-10, true, true);
		Assert.Equal(55, hero.hpCurrent);
		hero.isInvincible = false;
		minion.Attack(0, false);
		// 55 - 35 = 20, then 20 - 35 drops below zero and kills the hero.
		minion.Attack(0, false);
		Assert.True(hero.IsDestroyed);
		Assert.Equal(LayerMask.NameToLayer("Dead"), hero.gameObject.layer);
		Assert.False(hero.healthManager.barRenderer[0].enabled);
		// The minion as killer earns the AIStats per-hero reward: 50 XP and 30 gold.
		Assert.Equal(stats.xpPerHero, minion.xpCurrent);
		Assert.Equal(stats.goldPerHero, minion.gold);
		hero.transform.position = Vector3.one;
		// Still dead after 490 frames and alive 20 frames later, so the respawn falls between
		// them.
		Frames(490);
		Assert.True(hero.IsDestroyed);
		Frames(20);
		Assert.False(hero.IsDestroyed);
		Assert.Equal(Vector3.zero, hero.transform.position);
		Assert.Equal(100, hero.hpCurrent);
		// Respawn restores position, full health and the team layer in place of Dead.
		Assert.Equal(LayerMask.NameToLayer("BlueSide"), hero.gameObject.layer);
	}

	[Fact]
	public void NetServerKillsCreditsAggressorAndRespawnsHero()
	{
		var stats = new GameObject().AddComponent<NetAIStats>();
		stats.xpPerHero = 50; stats.goldPerHero = 30; stats.maxDistanceToEarnXP = 10; stats.matchTimer = 100; stats.timeToBonus = 100;
		GameObject hero = NetUnit("Hero").gameObject;
		// The hero is made inactive and registered, so the server uses it as a prefab for all
		// three roles.
		hero.SetActive(false);
		hero.AddComponent<PlayerCreator>();
		// respawnHero is set to 1 here; Ann is later expected back alive within 51 frames.
		hero.GetComponent<NetAttributesController>().respawnHero = 1;
		Resources.Register("Hero", hero);
		var go = new GameObject();
		go.SetActive(false);
		var server = go.AddComponent<GameServer>();
		server.port = FreePort();
		server.proxyPrefab = server.ownerPrefab = server.creatorPrefab = new[] { hero };
		go.SetActive(true);
		server.SetTotalPlayers(3, 0, 0);
		foreach (string p in new[] { "Ann", "Bob", "Cid" })
			Spawn("Player.dll", "--prefab", "Hero=uLinkNetworkView", "GameClient", "--set", "GameClient.quickHost=localhost", "--set", "GameClient.quickPort=" + server.port,
				"--set", "LobbyClient.playerName=" + p, "--set", "LobbyClient.team=" + (p == "Ann" ? "Blue" : "Red"));
		// The test takes index 0 as Ann and indices 5 and 6 as Bob and Cid.
		Assert.True(Until(() => stats.matchPlayers[0] && stats.matchPlayers[6], 60));
		Frames(1);
		// Bob kills Ann with Cid's help; then a tower kills Bob while Ann is dead.
		NetAttributesController ann = stats.matchPlayers[0], bob = stats.matchPlayers[5], cid = stats.matchPlayers[6];
		ann.transform.position = Vector3.one;
		// Bob is 20 units from Ann, beyond maxDistanceToEarnXP of 10, and is still expected to be
		// credited as the killer.
		bob.transform.position = new Vector3(20, 0, 0);
		// Targeting Ann is what makes Cid a helper who also earns the reward.
		cid.target = ann.gameObject;
		ann.SetCurrentHealth(-50, bob.matchIndex, false, false);
		Frames(1);
		// 50 damage less 5 armor leaves 55, and the bar shows 55 of 100 as 0.55.
		Assert.Equal(55, ann.hpCurrent);
		Assert.Equal(0.55f, ann.NetHealthManager.healthBar.Value, 3);
		ann.SetCurrentHealth(-100, bob.matchIndex, true, false);
		Assert.True(ann.isDead);
		Assert.Equal(LayerMask.NameToLayer("Dead"), ann.gameObject.layer);
		// Killer and helper each get the full 50 XP and 30 gold.
		Assert.Equal(new[] { 50f, 30, 50, 30 }, new[] { bob.xpCurrent, bob.gold, cid.xpCurrent, cid.gold });
		NetAttributesController tower = NetUnit("BlueStructures");
		tower.characterType = NetAttributesController.CharacterType.Tower;
		tower.damage = 1000;
		var shot = new GameObject().AddComponent<NetAmmunition>();
		shot.transform.parent = tower.transform;
		shot.target = bob.transform;
		// The shot's parent is the tower, so its damage of 1000 kills Bob.
		shot.HitEvent();
		Assert.True(bob.isDead);
		// Ann, dead at the time, earns nothing from Bob's death.
		Assert.Equal(0, ann.xpCurrent);
		Frames(51);
		Assert.False(ann.isDead);
		Assert.Equal(Vector3.zero, ann.transform.position);
		Assert.Equal(100, ann.hpCurrent);
	}

	static NetAttributesController NetUnit(string layer)
	{
		var go = new GameObject(layer);
		go.SetActive(false);
		go.AddComponent<uLinkNetworkView>();
		var a = go.AddComponent<NetAttributesController>();
		a.NetHealthManager = go.AddComponent<NetHealthManager>();
		a.NetHealthManager.healthBar = go.AddComponent<UIProgressBar>();
		a.NetHealthManager.barRenderer = new Renderer[0];
		a.behavior = go.AddComponent<PlayMakerFSM>();
		a.soundEffect = go.AddComponent<AudioSource>();
		a.heroStats = go.AddComponent<HeroStats>();
		a.heroStats.hpMax = 100; a.heroStats.armor = 5;
		a.myStringLayer = layer; a.xpNextLevel = 100;
		// One zero-length array is shared by all four cooldown fields, so the unit has no skill or
		// item slots.
		a.cooldownSkills = a.cooldownToCast = a.cooldownItems = a.cooldownToUseItem = new float[0];
		a.heroRenderer = new List<Renderer>();
		// The steering agent lets the stun test walk this unit along a path.
		go.AddComponent<SteeringAgentComponent>();
		go.SetActive(true);
		return a;
	}

	[Fact]
	public void XpLevelsUpRaisesStatsAndRefreshesHud()
	{
		// The HUD objects are found by name, so they must exist before the hero is created.
		foreach (string n in new[] { "HPBar", "XPBar", "SkillLevelBar0" }) new GameObject(n).AddComponent<UIProgressBar>();
		foreach (string n in new[] { "HPLabel", "XPLabel", "LevelLabel" }) new GameObject(n).AddComponent<GUIText>();
		var button = new GameObject("LevelUpButton0");
		AttributesController hero = Unit("BlueSide", Type.Hero, a => { a.isPlayer = true; a.levelCurrent = 1; });
		// From level 1 with 100 needed and each level costing 1.5 times more: 400 - 100 - 150
		// leaves 150 at level 3, shown as "150/225".
		hero.SetCurrentXP(400);
		// Two levels at +10 HP and +2 damage give 120 HP and 24 damage, plus one skill point each.
		Assert.Equal(120, hero.hpMax);
		Assert.Equal(24, hero.behavior.FsmVariables.GetFsmInt("damage").Value);
		Assert.Equal(2, hero.skillPoints);
		Assert.Equal("3", GameObject.Find("LevelLabel").guiText.text);
		Assert.Equal("150/225", GameObject.Find("XPLabel").guiText.text);
		NetAttributesController net = NetUnit("RedSide");
		net.xpPowerPerLevel = 1.5f;
		Frames(1);
		net.SetCurrentXP(400);
		Assert.Equal(2, net.skillPoints);
		// The networked unit's level-up activates the LevelUpButton0 object.
		Assert.True(button.activeSelf);
		hero.SetLevel(4);
		// Level 4 adds a third +10, and the label shows 130/130.
		Assert.Equal(130, hero.hpMax);
		Assert.Equal("130/130", GameObject.Find("HPLabel").guiText.text);
	}

	[Fact]
	public void BuffsApplyPerIntervalAndComeOffAgain()
	{
		AttributesController u = Unit("RedSide", Type.Minion);
		u.SetBuff(1, null, Buff.DamageBuff, 2.9f, Eff.Duration, 0.5f, 2, 0.1f, true, false);
		u.SetBuff(2, null, Buff.ArmorBuff, 3, Eff.Aura, 0, 1, 0, true, false);
		u.SetBuff(3, null, Buff.HealthBuff, 50, Eff.Permanent, 0, 1, 0, true, true);
		Frames(1);
		// Applying buff 1 again after a frame reads 2, and six more frames raise it to 5.
		u.SetBuff(1, null, Buff.DamageBuff, 2.9f, Eff.Duration, 0.5f, 2, 0.1f, true, false);
		Assert.Equal(2, u.damageBuff);
		Assert.Equal(3, u.armorBuff);
		Assert.Equal(50, u.hpMaxBuff);
		Frames(6);
		Assert.Equal(5, u.damageBuff);
		// The FSM damage is base 40 plus the damage buff of 5.
		Assert.Equal(45, u.behavior.FsmVariables.GetFsmInt("damage").Value);
		// The aura goes when its source is out of range and the permanent buff only on explicit
		// removal; after 30 frames nothing remains, including the buff list.
		u.OutOfEffectRange(2);
		u.RemoveBuff(3);
		Frames(30);
		Assert.Equal(0, u.damageBuff + u.armorBuff + u.hpMaxBuff);
		Assert.Empty(u.listBuffAttributes);
	}

	[Fact]
	public void HealthOverTimeTicksGrowsAndStops()
	{
		AttributesController u = Unit("RedSide", Type.Minion);
		// Permanent damage over time shown as drops of 5, 10 and 15 (100 to 95, 85, 70), then
		// nothing more.
		u.SetHealthOverTime(7, null, Eff.Permanent, -10, -5, 3, 0.2f, 0, false, false, true, false);
		Frames(1);
		Assert.Equal(95, u.hpCurrent);
		Frames(11);
		Assert.Equal(85, u.hpCurrent);
		Frames(30);
		Assert.Equal(70, u.hpCurrent);
		// Healing of 4 per tick adds 8 within 13 frames; after RemoveHOT health holds at 78.
		u.SetHealthOverTime(8, null, Eff.Duration, 4, 0, 0, 0.1f, 5, false, false, false, false);
		Frames(13);
		Assert.Equal(78, u.hpCurrent);
		u.RemoveHOT(8);
		Frames(20);
		Assert.Equal(78, u.hpCurrent);
	}

	[Fact]
	public void CooldownsCountDownAndAttacksRespectRules()
	{
		AttributesController target = Unit("BlueSide", Type.Minion);
		var ammo = new List<Ammunition>();
		for (int i = 0; i < 2; i++) { var s = new GameObject("Shot"); s.SetActive(false); ammo.Add(s.AddComponent<Ammunition>()); }
		AttributesController u = Unit("RedSide", Type.Minion, a => { a.target = target.gameObject; a.isRanged = true; a.lstAmmunition = ammo; a.totalAmmunition = 2; a.PivotTop = a.transform; });
		// Slot 0's bar reads 0.5 after 25 frames and reaches 0 after 30 more.
		u.SetCooldown(0, 1);
		Frames(25);
		Assert.Equal(0.5f, u.cooldownBar[0].Value, 2);
		Frames(30);
		Assert.Equal(0, u.cooldownBar[0].Value);
		u.cannotAttack = true;
		// cannotAttack blocks the attack, so no ammunition is activated.
		u.Attack(0, false);
		Assert.False(ammo[0].activated);
		u.cannotAttack = false;
		u.Attack(0, false);
		// Two attacks use both pooled shots in order, and the second is aimed at the target.
		u.Attack(0, false);
		Assert.True(ammo[0].activated && ammo[1].gameObject.activeSelf);
		Assert.Equal(target.transform, ammo[1].target);
	}

	[Fact]
	public void StatsScreenShowsSelectedHeroAndSpendsSkillPoint()
	{
		AttributesController hero = Unit("BlueSide", Type.Hero, a => { a.levelCurrent = 10; a.skillPoints = 1; });
		new GameObject().AddComponent<AIStats>().blueHeros = new[] { hero };
		var go = new GameObject("Pause");
		var p = go.AddComponent<PauseCharacterStats>();
		p.heroBorders = new[] { new GameObject().transform };
		// One bar on the pause object stands in for armor, damage, movement and range; health has
		// its own bar.
		p.heroLevelCurrentArmorBar = p.heroLevelCurrentDamageBar = p.heroLevelCurrentMovementBar = p.heroLevelCurrentRangeBar = go.AddComponent<UIProgressBar>();
		p.heroLevelCurrentHealthBar = new GameObject().AddComponent<UIProgressBar>();
		var r = new GameObject().AddComponent<MeshRenderer>();
		// Only entry 1 is a different renderer, and it is the one expected to be enabled.
		p.heroNextLevelArrows = new Renderer[] { r, go.AddComponent<MeshRenderer>(), r, r, r };
		p.skillNextLevelArrows = new Renderer[0];
		p.SelectHero(0);
		// At level 10 the health bar reads 0.5.
		Assert.Equal(0.5f, p.heroLevelCurrentHealthBar.Value, 3);
		Assert.True(p.heroNextLevelArrows[1].enabled);
		// Spending the point clears skillPoints and marks skill 0 in resetSkill.
		p.IncreaseSkillLevel();
		Assert.Equal(0, hero.skillPoints);
		Assert.True(hero.resetSkill[0]);
	}

	[Fact]
	public void StunHoldsAWalkingUnitAtOnceAndShowsTheStun()
	{
		NetAttributesController u = NetUnit("RedSide");
		var stars = new GameObject("StunEffect");
		stars.transform.parent = u.transform;
		var emitter = stars.AddComponent<ParticleEmitter>();
		var path = new SimpleAI.Steering.PolylinePathway();
		// A straight path along x gives a unit moving from the origin, so any forward step shows
		// as x > 0.
		path.ReInitialize(2, new[] { Vector3.zero, new Vector3(100, 0, 0) });
		u.GetComponent<SteeringAgentComponent>().SteerAlongPath(path);
		Frames(5);
		Vector3 at = u.transform.position;
		Assert.True(at.x > 0);
		// After the message the unit stays exactly where it was, and the child emitter shows one
		// particle.
		u.SendMessage("StunEffect");
		Frames(5);
		Assert.Equal(at, u.transform.position);
		Assert.Equal(1, emitter.particleCount);
	}

	[Fact]
	public void NearDeathScreenShowsBelowAQuarterOnlyWhileAlive()
	{
		foreach (string n in new[] { "HPBar", "XPBar", "SkillLevelBar0" }) new GameObject(n).AddComponent<UIProgressBar>();
		foreach (string n in new[] { "HPLabel", "XPLabel", "LevelLabel" }) new GameObject(n).AddComponent<GUIText>();
		new GameObject("LevelUpButton0");
		new GameObject().AddComponent<AIStats>();
		var screen = new GameObject("FeedbackNearDeath").AddComponent<MeshRenderer>();
		AttributesController hero = Unit("BlueSide", Type.Hero, a => a.isPlayer = true);
		Assert.False(screen.enabled);
		// 100 - 75 leaves exactly 25, a quarter, which does not show the screen; one more point
		// does.
		hero.SetCurrentHealth(-75, true);
		Assert.False(screen.enabled);
		hero.SetCurrentHealth(-1, true);
		Assert.True(screen.enabled);
		// At 0 the hero is destroyed and the screen is hidden again.
		hero.SetCurrentHealth(-24, true);
		Assert.True(hero.IsDestroyed);
		Assert.False(screen.enabled);
	}

	[Fact]
	public void ServerKeepsHowEachPlayerLeft()
	{
		NetAttributesController ann = NetUnit("BlueSide"), bob = NetUnit("RedSide");
		// Backgrounding sets the status at once; the false call ends that state again.
		ann.SendMessage("BackgroundedApplication", true);
		Assert.Equal(NetAttributesController.Connection_Status.BACKGROUNDED, ann.connection_status);
		ann.SendMessage("BackgroundedApplication", false);
		// Quitting is recorded as QUIT, which the later pings and lapsed frames do not change.
		bob.SendMessage("QuitMatch");
		ann.SendMessage("ConfirmPing");
		bob.SendMessage("ConfirmPing");
		// Ann pings again after 450 frames and is still connected 450 frames later, then lost
		// after 60 more, so the timeout falls between 450 and 510 frames.
		Frames(450);
		ann.SendMessage("ConfirmPing");
		Frames(450);
		Assert.Equal(NetAttributesController.Connection_Status.CONNECTED, ann.connection_status);
		Frames(60);
		Assert.Equal(NetAttributesController.Connection_Status.LOST_CONNECTION, ann.connection_status);
		Assert.Equal(NetAttributesController.Connection_Status.QUIT, bob.connection_status);
	}
}
