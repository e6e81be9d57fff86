/*
 * Builds networked heroes and a skill the way the prefab holds them, then checks Phoenix and
 * Pillbug skills through the Net skill controller, plus three single-player Phoenix skills. Unit
 * makes a bare hero. Hero<T> makes the caster, an ally at x=1 and an enemy at x=2, and a skill
 * child holding its named effect objects and one NetSkillEffect, and keeps them in fields. Use
 * starts the controller, runs an optional setup, casts slot 0 and checks the cooldown of 5;
 * Finished then checks that the slot is Ready again. SingleSkill builds the single-player case
 * from the other test class's hero builder and casts at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Target = NetSkillEffect.typeTarget;
using Buff = NetAttributesController.BuffType;

public class Issue12PhoenixPillbugTests : World
{
	/// <summary>
	/// Filled by Hero&lt;T&gt; and read by Use, Finished and the test bodies; each fact runs on a
	/// fresh instance.
	/// </summary>
	NetAttributesController hero, ally, enemy;
	NetSkillController controller;
	NetSkill skill;

	static NetAttributesController Unit(string layer, Vector3 pos)
	{
		var go = new GameObject(layer) { tag = "Hero" };
		go.SetActive(false);
		go.transform.position = pos;
		foreach (var t in new[] { typeof(uLinkNetworkView), typeof(SphereCollider), typeof(SkinAttributes) }) go.AddComponent(t);
		var a = go.AddComponent<NetAttributesController>();
		a.NetHealthManager = go.AddComponent<NetHealthManager>();
		// The health bar is a separate object; Burrow later adds a NetHealthBar to it to see the
		// bar hide.
		a.NetHealthManager.healthBar = new GameObject("Bar").AddComponent<UIProgressBar>();
		a.NetHealthManager.barRenderer = new Renderer[0];
		a.behavior = go.AddComponent<PlayMakerFSM>();
		a.heroStats = go.AddComponent<HeroStats>();
		// Movement 5 is the base that a stun cancels: stunned enemies below end with movementBuff
		// -5.
		a.heroStats.hpMax = 100; a.heroStats.movement = 5; a.myStringLayer = layer;
		a.cooldownSkills = new float[1]; a.cooldownToCast = new float[1]; a.cooldownBar = new UIProgressBar[1];
		// No items, and one slot for the single skill.
		a.cooldownItems = a.cooldownToUseItem = new float[0];
		// The hero's own MeshRenderer is its only renderer, the one Rebirth checks for the
		// restored skin material.
		a.heroRenderer = new List<Renderer> { go.AddComponent<MeshRenderer>() };
		a.characterModel = new GameObject("Model");
		go.SetActive(true);
		return a;
	}

	// The hero and its skill as the prefab holds them, an ally and an enemy in range.
	T Hero<T>(Target target, float hp, params string[] children) where T : MonoBehaviour
	{
		hero = Unit("BlueSide", Vector3.zero);
		controller = hero.gameObject.AddComponent<NetSkillController>();
		hero.gameObject.AddComponent<Animation>();
		controller.cancelIcon = new List<GameObject>();
		ally = Unit("BlueSide", new Vector3(1, 0, 0));
		enemy = Unit("RedSide", new Vector3(2, 0, 0));
		var go = new GameObject("Skill");
		go.transform.parent = hero.transform;
		go.SetActive(false);
		foreach (var t in new[] { typeof(uLinkNetworkView), typeof(PlayMakerFSM), typeof(AudioSource), typeof(NetSkillPosition), typeof(NetSkillTargets) }) go.AddComponent(t);
		var area = go.AddComponent<SphereCollider>();
		area.isTrigger = true; area.radius = 3;
		foreach (string path in children)
		{
			int i = path.LastIndexOf('/');
			var child = new GameObject(path.Substring(i + 1), typeof(Animation), typeof(MeshRenderer));
			child.transform.parent = i < 0 ? go.transform : go.transform.Find(path.Substring(0, i));
		}
		Effect(go, target, hp);
		skill = go.AddComponent<NetSkill>();
		skill.positionType = NetSkill.typePosition.HeroLocal;
		// Slot 0 at level 1 is the only skill the controller has.
		controller.skill[0] = go; controller.skillLevels[0] = 1;
		T script = go.AddComponent<T>();
		// The cooldown is set by reflection because T is known only as a MonoBehaviour; each skill
		// type tested needs a public field named cooldown, since GetField otherwise returns null
		// and the call throws.
		script.GetType().GetField("cooldown").SetValue(script, new float[] { 5 });
		go.SetActive(true);
		return script;
	}

	static NetSkillEffect Effect(GameObject go, Target target, float hp)
	{
		var e = go.AddComponent<NetSkillEffect>();
		// One application per use, applied before the first interval; hp is the health change per
		// application.
		e.affectHeroes = true; e.targetType = target; e.applyBeforeFirstInterval = true;
		// The per-application increase is 0, so repeated applications keep the same value.
		e.effectHealthValue = new[] { hp }; e.effectHealthValueIncreasePerApplication = new[] { 0f };
		e.effectBuffValue = new[] { 10f }; e.effectDuration = new[] { 9f }; e.stunDuration = new[] { 1f };
		e.applicationTimes = new[] { 1 }; e.applicationIntervals = new[] { 0.2f };
		return e;
	}

	static List<Transform> Objects(params string[] names)
	{
		var list = new List<Transform>();
		// Each object starts inactive, so a test can see a skill turn it on; list[^1] is the one
		// just added.
		foreach (string n in names) { list.Add(new GameObject(n).transform); list[^1].gameObject.SetActive(false); }
		return list;
	}

	void Use(System.Action before = null)
	{
		controller.StartMe();
		Frames(2);
		// The optional action runs two frames after StartMe and just before UseSkill, to set an
		// opponent, a target or a starting health.
		before?.Invoke();
		controller.UseSkill(0);
		// Right after the cast, the cooldown must read 5 to one decimal place.
		Assert.Equal(5, hero.cooldownToCast[0], 1);
	}

	void Finished(int frames)
	{
		Frames(frames);
		Assert.Equal(NetSkillController.state.Ready, controller.skillState[0]);
	}

	static bool Active(Component c) => c.gameObject.activeSelf;

	[Fact]
	public void EnflameHitsAndBurnsTheOpponent()
	{
		var s = Hero<NetPhoenixEnflame>(Target.EnemyTeam, -10);
		List<Transform> fx = Objects("Shot", "Trail", "Fire", "Spin", "Hit");
		// Shot, trail, fire, spin and hit effect objects, in that order, from the list made above.
		s.shot = fx[0]; s.trail = fx[1]; s.fireEffect = fx[2]; s.spinningFire = fx[3]; s.enflameHit = fx[4];
		s.speed = 20; s.minDistance = 0.2f; s.overtimeDuration = 2.5f;
		// The enemy is set as the skill's opponent.
		Use(() => skill.opponent = enemy.gameObject);
		Frames(51);
		Assert.True(Active(s.trail));
		Frames(5);
		// The first hit takes the enemy from 100 to 90; by the end the burn has taken 20 more,
		// down to 70, while the ally stays at 100.
		Assert.Equal(90, enemy.hpCurrent);
		Finished(125);
		Assert.Equal(70, enemy.hpCurrent);
		Assert.Equal(100, ally.hpCurrent);
		Assert.False(Active(s.fireEffect));
	}

	[Fact]
	public void FirewallBurnsEnemiesInside()
	{
		var s = Hero<NetPhoenixFirewall>(Target.EnemyTeam, -5);
		s.shots = Objects("S1", "S2"); s.fireplace = Objects("F1", "F2"); s.burnFloor = Objects("B1", "B2"); s.targets = Objects("T1", "T2");
		// The second target point sits at (2,0,1), next to the enemy at x=2.
		s.targets[1].position = new Vector3(2, 0, 1);
		s.duration = new[] { 2.5f }; s.speed = 20; s.minDistance = 0.2f;
		Use();
		Frames(60);
		Assert.True(Active(s.fireplace[1]) && Active(s.burnFloor[0]));
		Finished(125);
		// The enemy ends 10 down, twice the -5 health value, and the ally is untouched.
		Assert.Equal(90, enemy.hpCurrent);
		Assert.Equal(100, ally.hpCurrent);
		Assert.False(Active(s.burnFloor[1]) || Active(s.fireplace[0]));
	}

	[Fact]
	public void FlameOfHopeBuffsThenDebuffsTheAlly()
	{
		var s = Hero<NetPhoenixFlameOfHope>(Target.AllyTeam, 0);
		s.explosion = new GameObject("Explosion", typeof(MeshRenderer)).AddComponent<Animation>();
		s.effectTexture = new[] { new Material(), new Material() };
		s.FXTargets = Objects("Bird");
		s.buffDuration = new[] { 1f };
		// The ally gets a damage buff of 10, which buffDuration 1 has removed by the end.
		skill.GetComponent<NetSkillEffect>().buffType = Buff.DamageBuff;
		Use(() => skill.target = ally.gameObject);
		Frames(105);
		Assert.Equal(10, ally.damageBuff);
		Finished(50);
		Assert.Equal(0, ally.damageBuff);
	}

	[Fact]
	public void RebirthBurstsThenEggThenReborn()
	{
		var s = Hero<NetPhoenixRebirth>(Target.EnemyTeam, -20, "YellowPhoenix", "Effect", "Effect/Explosion1", "Effect/Explosion2", "Effect/Explosion3", "RebirthFireBall", "RebirthEgg", "Manager");
		s.buffDuration = 1; s.effectMaterial = new[] { new Material() };
		GameObject manager = skill.transform.Find("Manager").gameObject;
		// The Manager child carries a second effect that heals the caster 30 and gives armor 10:
		// 50 + 30 = 80.
		Effect(manager, Target.CasterOnly, 30).buffType = Buff.ArmorBuff;
		manager.AddComponent<SkillEffectManager>();
		// The skin material given here is the one the hero renderer must show again once Rebirth
		// is over.
		Material skin = hero.GetComponent<SkinAttributes>().skinMaterial = new Material();
		Use(() => hero.hpCurrent = 50);
		Frames(55);
		// The burst's -20 takes the enemy to 80; armor 10 appears on the hero and is gone 50
		// frames later.
		Assert.Equal(80, enemy.hpCurrent);
		Frames(50);
		Assert.Equal(10, hero.armorBuff);
		Frames(50);
		Assert.Equal(0, hero.armorBuff);
		Assert.Equal(80, hero.hpCurrent);
		Finished(50);
		Assert.Same(skin, hero.heroRenderer[0].material);
	}

	[Fact]
	public void BurrowHidesThenHitsAndStunsAround()
	{
		var s = Hero<NetPillbugBurrow>(Target.EnemyTeam, -15, "PileParent", "PileParent/Pile", "PileParent/PileMoving", "HoleParent", "HoleParent/Hole", "Explosion");
		// duration 1 is the level-1 entry.
		s.duration = new[] { 1f };
		// Stun shows on the enemy as movementBuff -5, the negative of the movement of 5 set in
		// Unit.
		skill.GetComponent<NetSkillEffect>().StunTarget = true;
		// A shadow renderer for the hero is assigned here.
		hero.shadow = new GameObject().AddComponent<MeshRenderer>();
		var bar = hero.NetHealthManager.healthBar.gameObject.AddComponent<NetHealthBar>();
		bar.MyParent = hero.transform;
		Use();
		Frames(105);
		// While burrowed the hero is invincible and its bar is hidden; afterwards both are back,
		// the enemy is down 15 and stunned, and the ally is untouched.
		Assert.True(hero.isInvincible && bar.hidden);
		Frames(50);
		Assert.Equal(85, enemy.hpCurrent);
		Assert.Equal(-5, enemy.movementBuff);
		Assert.Equal(100, ally.hpCurrent);
		Assert.False(hero.isInvincible || bar.hidden);
		Finished(50);
	}

	[Fact]
	public void ChakramBouncesOverItsTargets()
	{
		var s = Hero<NetPillbugChakram>(Target.EnemyTeam, -10, "HoldingChakram", "Chakram", "Chakram/Trail", "ChakramHit", "ChakramHit/Hit");
		// A second enemy at (0,0,2) is set as the first opponent; with numberOfTargets 2, the
		// chakram hits it first and then the enemy at x=2, each for 10.
		NetAttributesController second = Unit("RedSide", new Vector3(0, 0, 2));
		s.numberOfTargets = 2; s.speed = 20;
		Use(() => skill.opponent = second.gameObject);
		Frames(60);
		Assert.Equal(90, second.hpCurrent);
		Finished(50);
		Assert.Equal(90, enemy.hpCurrent);
		Assert.Equal(100, ally.hpCurrent);
	}

	[Fact]
	public void FirebombCarriesThePillbugAndBurns()
	{
		var s = Hero<NetPillbugDFirebomb>(Target.EnemyTeam, -10, "UltimatePivot", "UltimatePivot/YellowBall", "Explosion", "Manager");
		var trail = skill.transform.Find("UltimatePivot").gameObject.AddComponent<TrailRenderer>();
		// The trail starts disabled on an inactive pivot, so the check below shows that the bomb
		// turned it on during the flight.
		trail.enabled = false; trail.gameObject.SetActive(false);
		GameObject manager = skill.transform.Find("Manager").gameObject;
		NetSkillEffect burn = Effect(manager, Target.EnemyTeam, -5);
		// A permanent burn of -5 applied three times: 100 - 10 - 15 = 75 on the enemy.
		burn.isHealthOverTime = true; burn.applicationTimes = new[] { 3 }; burn.effectManagement = NetAttributesController.EffectManagement.Permanent;
		manager.AddComponent<SkillEffectManager>();
		s.explosionArea = 2;
		// The enemy at (8,0,1) is well outside the hero's start area but within explosionArea 2 of
		// the landing point (8,0,0).
		enemy.transform.position = new Vector3(8, 0, 1);
		Use();
		// The skill is moved to the landing point after the cast.
		skill.transform.position = new Vector3(8, 0, 0);
		Frames(55);
		// In flight the hero's collider and model are off and the trail is on.
		Assert.False(hero.collider.enabled || hero.characterModel.activeSelf || !trail.enabled);
		Frames(50);
		Assert.Equal(new Vector3(8, 0, 0), hero.transform.position);
		Finished(50);
		// Only the enemy is hurt; ally and hero keep 100.
		Assert.Equal((75, 100, 100), (enemy.hpCurrent, ally.hpCurrent, hero.hpCurrent));
	}

	[Fact]
	public void FlashBombBlindsEnemies()
	{
		var s = Hero<NetPillbugFlashBomb>(Target.EnemyTeam, 0, "HoldingBomb", "FlashBomb", "Explosion");
		NetSkillEffect e = skill.GetComponent<NetSkillEffect>();
		// Stun plus an attack range buff of -2: the enemy ends with movement -5 and range -2, and
		// the ally with neither.
		e.StunTarget = true; e.buffType = Buff.AttackRangeBuff; e.effectBuffValue = new[] { -2f };
		Use();
		Finished(80);
		Assert.Equal(-5, enemy.movementBuff);
		Assert.Equal(-2, enemy.attackRangeBuff);
		Assert.Equal(0, ally.movementBuff + ally.attackRangeBuff);
	}

	// Single player: the hero and its skill child as the prefab holds them, an enemy hero in its area as its target.
	dynamic foe;

	T SingleSkill<T>(float hp, System.Action<T> set) where T : MonoBehaviour
	{
		dynamic a = Issue11OrcPaladinTests.Hero(false, "BlueSide", 0);
		foe = Issue11OrcPaladinTests.Hero(false, "RedSide", 2);
		a.target = foe.gameObject;
		var go = new GameObject("Skill", typeof(Skill), typeof(SkillTargets));
		go.transform.parent = a.transform;
		var area = go.AddComponent<SphereCollider>();
		area.isTrigger = true; area.radius = 3;
		a.skillController.skills = new[] { go.GetComponent<Skill>() };
		// The effect deals hp to enemies and carries the damage buff.
		Effect(go, Target.EnemyTeam, hp).buffType = Buff.DamageBuff;
		T script = go.AddComponent<T>();
		// Same reflection rule as in Hero<T>: the type needs a public cooldown field.
		script.GetType().GetField("cooldown").SetValue(script, new float[] { 5 });
		set(script);
		Frames(2);
		// Casts at once with ActivateSkill, so each test only waits and checks.
		script.SendMessage("ActivateSkill", 0);
		return script;
	}

	[Fact]
	public void SinglePlayerEnflameBurnsTheTarget()
	{
		List<Transform> fx = Objects("Shot", "Trail", "Fire", "Spin", "Hit");
		var s = SingleSkill<PhoenixEnflame>(-10, s => {
			s.shot = fx[0]; s.trail = fx[1]; s.fireEffect = fx[2]; s.spinningFire = fx[3]; s.enflameHit = fx[4];
			s.speed = 20; s.minDistance = 0.2f; s.overtimeDuration = 2.5f; });
		Frames(56);
		// Same numbers as the Net Enflame test: 90 after the hit, and 70 with the fire effect off
		// by the end.
		Assert.Equal(90, foe.hpCurrent);
		Frames(125);
		Assert.True(foe.hpCurrent == 70 && !Active(s.fireEffect));
	}

	[Fact]
	public void SinglePlayerFirewallBurnsEnemiesInside()
	{
		var s = SingleSkill<PhoenixFirewall>(-5, s => {
			s.shots = Objects("S1", "S2"); s.fireplace = Objects("F1", "F2"); s.burnFloor = Objects("B1", "B2"); s.targets = Objects("T1", "T2");
			s.duration = new[] { 2.5f }; s.speed = 20; s.minDistance = 0.2f; });
		// One wait covers the whole firewall; the foe ends 10 down.
		Frames(185);
		Assert.True(foe.hpCurrent == 90 && !Active(s.burnFloor[1]));
	}

	[Fact]
	public void SinglePlayerFlameOfHopeBuffsThenDebuffsTheAlly()
	{
		dynamic ally = Issue11OrcPaladinTests.Hero(false, "BlueSide", 1);
		SingleSkill<PhoenixFlameOfHope>(0, s => {
			s.explosion = new GameObject("Explosion", typeof(MeshRenderer)).AddComponent<Animation>();
			s.effectTexture = new[] { new Material(), new Material() };
			s.FXTargets = Objects("Bird"); s.buffDuration = new[] { 1f }; s.GetComponent<Skill>().target = ally.gameObject; });
		Frames(105);
		// The buff reaches the chosen ally at x=1, not the foe, and is gone 50 frames later.
		Assert.True(ally.damageBuff == 10 && foe.damageBuff == 0);
		Frames(50);
		Assert.Equal(0, ally.damageBuff);
	}
}
