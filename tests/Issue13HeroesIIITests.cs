/*
 * Builds networked heroes and a skill the way the prefab holds them, with one effect for the enemy
 * team and one for the caster. It then runs Red Storm, SQ and Soultaker skills through the Net
 * skill controller and checks health, buffs, positions and effect objects over time. Hero<T> keeps
 * the caster, the ally at x=1, the enemy at x=2, the controller, the skill and both effects in
 * fields that each test then tunes. Use starts the controller and sets the opponent; for a point
 * cast it also switches to a local position and supplies and confirms the point after casting.
 * Finished checks that slot 0 is Ready again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Target = NetSkillEffect.typeTarget;
using Buff = NetAttributesController.BuffType;

public class Issue13HeroesIIITests : World
{
	NetAttributesController hero, ally, enemy;
	NetSkillController controller;
	NetSkill skill;
	/// <summary>
	/// hit is the enemy-team effect and self the caster-only one; tests change their buff type or
	/// stun, or hand them to the skill script.
	/// </summary>
	NetSkillEffect hit, self;

	static NetAttributesController Unit(string layer, float x)
	{
		var go = new GameObject(layer, typeof(uLinkNetworkView), typeof(SphereCollider), typeof(SkinAttributes)) { tag = "Hero" };
		go.transform.position = new Vector3(x, 0, 0);
		go.SetActive(false);
		var a = go.AddComponent<NetAttributesController>();
		a.NetHealthManager = go.AddComponent<NetHealthManager>();
		a.NetHealthManager.healthBar = new GameObject().AddComponent<UIProgressBar>();
		a.NetHealthManager.barRenderer = new Renderer[0];
		a.behavior = go.AddComponent<PlayMakerFSM>();
		a.heroStats = go.AddComponent<HeroStats>();
		// Bases the checks rely on: movement 5 is halved to 2.5 by Caladbolg, and a stun shows as
		// movementBuff -5.
		a.heroStats.hpMax = 100; a.heroStats.movement = 5; a.heroStats.damage = 10; a.myStringLayer = layer;
		a.cooldownSkills = new float[1]; a.cooldownToCast = new float[1]; a.cooldownBar = new UIProgressBar[1];
		a.cooldownItems = a.cooldownToUseItem = new float[0];
		a.heroRenderer = new List<Renderer> { go.AddComponent<MeshRenderer>() };
		a.characterModel = new GameObject();
		go.SetActive(true);
		return a;
	}

	// The hero and its skill as the prefab holds them (effects for the enemy and the caster), an ally and an enemy in range.
	T Hero<T>(float enemyHp, float casterHp, params string[] children) where T : MonoBehaviour
	{
		hero = Unit("BlueSide", 0);
		hero.gameObject.AddComponent<Animation>();
		new GameObject("Sword", typeof(TrailRenderer)).transform.parent = hero.transform;
		controller = hero.gameObject.AddComponent<NetSkillController>();
		controller.cancelIcon = new List<GameObject>();
		ally = Unit("BlueSide", 1);
		enemy = Unit("RedSide", 2);
		var go = new GameObject("Skill", typeof(uLinkNetworkView), typeof(PlayMakerFSM), typeof(AudioSource), typeof(NetSkillPosition), typeof(NetSkillTargets));
		go.transform.parent = hero.transform;
		go.SetActive(false);
		var area = go.AddComponent<SphereCollider>();
		area.isTrigger = true; area.radius = 3;
		foreach (string path in children)
		{
			int i = path.LastIndexOf('/');
			// Same path rule as before: "Ultimate/Rocks/Rock" is placed under the Rocks child of
			// Ultimate, which must come earlier in the list. Every part starts inactive.
			Fx(path.Substring(i + 1)).parent = i < 0 ? go.transform : go.transform.Find(path.Substring(0, i));
		}
		hit = Effect(go, Target.EnemyTeam, enemyHp);
		self = Effect(go, Target.CasterOnly, casterHp);
		// The effect manager is added after both effects, so it sits on an object that already
		// holds them.
		go.AddComponent<SkillEffectManager>();
		skill = go.AddComponent<NetSkill>();
		skill.positionType = NetSkill.typePosition.HeroLocal;
		controller.skill[0] = go; controller.skillLevels[0] = 1;
		T script = go.AddComponent<T>();
		// The cooldown is set by reflection; each skill type tested needs a public cooldown field,
		// or GetField returns null and the call throws.
		script.GetType().GetField("cooldown").SetValue(script, new float[] { 5 });
		go.SetActive(true);
		return script;
	}

	static NetSkillEffect Effect(GameObject go, Target target, float hp)
	{
		var e = go.AddComponent<NetSkillEffect>();
		e.affectHeroes = true; e.targetType = target; e.applyBeforeFirstInterval = true;
		e.effectHealthValue = new[] { hp };
		e.effectBuffValue = new[] { 10f }; e.effectDuration = new[] { 9f }; e.stunDuration = new[] { 1f };
		e.applicationTimes = new[] { 1 }; e.applicationIntervals = new[] { 0.2f };
		return e;
	}

	static Transform Fx(string name)
	{
		// Each effect object gets renderer, animation and particle emitter and starts inactive, so
		// a test can see the skill turn it on.
		var t = new GameObject(name, typeof(MeshRenderer), typeof(Animation), typeof(ParticleEmitter)).transform;
		t.gameObject.SetActive(false);
		return t;
	}

	// Activated on the server side (in-process): on the hero, at a chosen point, or on an opponent.
	void Use(GameObject opponent = null, Vector3? point = null)
	{
		controller.StartMe();
		Frames(2);
		skill.opponent = opponent;
		var position = skill.GetComponent<NetSkillPosition>();
		// For a point cast the position type becomes Local before UseSkill; after the cast,
		// SetTarget gives the point and FinishAnticipation confirms it, in that order.
		if (point != null) skill.positionType = NetSkill.typePosition.Local;
		controller.UseSkill(0);
		if (point != null) { position.SetTarget(point.Value); position.FinishAnticipation(); }
		// Right after the cast, the cooldown must read 5 to one decimal place.
		Assert.Equal(5, hero.cooldownToCast[0], 1);
	}

	void Finished(int frames)
	{
		Frames(frames);
		Assert.Equal(NetSkillController.state.Ready, controller.skillState[0]);
	}

	static bool On(Component c) => c.gameObject.activeSelf;

	[Fact]
	public void CaladbolgSlowsTheHeroAndStrikesEachTick()
	{
		var s = Hero<NetRedStormCaladbolg>(0, 0, "GlowWeapon");
		s.damageEffect = hit; s.wave = Fx("Wave"); s.updateTick = 0.4f; skill.waveDuration = 1;
		// speedFactor 0.5 halves the hero's movement from 5 to 2.5 while the skill runs, and it is
		// back to 5 at the end; the enemy drops to 85 and then to 55, and the ally is never
		// touched.
		s.scaleFactor = s.damageMultiplier = new[] { 1f }; s.speedFactor = new[] { 0.5f }; s.minSpeed = new[] { 1f }; s.constDamage = new[] { 5f };
		Use();
		Frames(51);
		Assert.Equal((2.5f, 85), (hero.movement, enemy.hpCurrent));
		Finished(110);
		Assert.Equal((5f, 55, 100), (hero.movement, enemy.hpCurrent, ally.hpCurrent));
	}

	[Fact]
	public void ChargeHitsWhereItStopsAndRestoresTheSkin()
	{
		var s = Hero<NetRedStormCharge>(-20, 0, "GlowWeapon", "Explosion");
		// The charge is capped at distance 4 although the point is x=10, so the hero stops at x=4.
		// The enemy at x=5 is 1 away and takes the -20 hit.
		s.distance = 4; s.skillEffects = new[] { hit }; s.chargeEffect = new[] { Fx("Dust") };
		enemy.transform.position = new Vector3(5, 0, 0);
		// During the charge the hero renderer shows another material; this skin must be back once
		// the skill ends.
		Material skin = hero.GetComponent<SkinAttributes>().skinMaterial = new Material();
		Use(null, new Vector3(10, 0, 0));
		Frames(25);
		Assert.NotSame(skin, hero.heroRenderer[0].material);
		Finished(135);
		Assert.Equal((new Vector3(4, 0, 0), 80), (hero.transform.position, enemy.hpCurrent));
		Assert.Same(skin, hero.heroRenderer[0].material);
	}

	// A wave sets off from the hero toward the point tapped on the ground.
	[Fact]
	public void WaveGoesTowardTheTappedPoint()
	{
		// A camera 20 above the origin looking straight down and a 20-by-20 ground collider under
		// a Level parent let a screen point be mapped onto the ground.
		var cam = new GameObject { tag = "MainCamera" }.AddComponent<Camera>();
		cam.transform.position = Vector3.up * 20;
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		var ground = new GameObject("Ground").AddComponent<BoxCollider>();
		ground.size = new Vector3(20, 0, 20);
		ground.transform.parent = new GameObject("Level").transform;
		Hero<NetRedStormPushThrough>(0, 0, "Sparkle", "Sparkle/Fx").duration = new[] { 1f };
		// WaveRotation aims the wave by a tap, so this test calls UseSkill directly instead of
		// Use.
		skill.positionType = NetSkill.typePosition.WaveRotation; skill.waveSpeed = 10; skill.waveDuration = 1;
		controller.StartMe();
		Frames(2);
		controller.UseSkill(0);
		// The mouse is placed over the world point (0,0,-6), and a press and a release follow one
		// frame each; 20 frames later the wave must be beyond z=-2.
		Input.mousePosition = cam.WorldToScreenPoint(new Vector3(0, 0, -6));
		foreach (bool down in new[] { true, false }) { Input.SetMouseButton(0, down); Frames(1); }
		Frames(20);
		Assert.True(skill.transform.position.z < -2);
	}

	[Fact]
	public void PushThroughHitsTheEnemiesAndSpeedsTheHero()
	{
		Hero<NetRedStormPushThrough>(-10, 0, "Sparkle", "Sparkle/Fx").duration = new[] { 1f };
		// The caster effect becomes a movement buff of 10 alongside the enemy hit of -10.
		self.buffType = Buff.MovementBuff;
		Use();
		Frames(52);
		Assert.Equal((90, 10f), (enemy.hpCurrent, hero.movementBuff));
		Finished(105);
		Assert.False(On(skill.transform.Find("Sparkle")));
	}

	[Fact]
	public void ShatterBlowArmsSoundsThenCracks()
	{
		// selfEffect is given the caster effect, turned into an armor buff of 10. The armor and
		// the sound come first, and the enemy's 10 damage lands only later.
		Hero<NetRedStormShatterBlow>(-10, 0, "GlowWeapon", "Ultimate", "Ultimate/Explosion", "Ultimate/Crack", "Ultimate/Rocks", "Ultimate/Rocks/Rock", "Ultimate/Dust").selfEffect = self;
		self.buffType = Buff.ArmorBuff;
		// An empty clip gives the audio source something to play, which the check reads through
		// isPlaying.
		skill.audio.clip = new AudioClip();
		Use();
		Frames(30);
		Assert.Equal((10, true, 100), (hero.armorBuff, skill.audio.isPlaying, enemy.hpCurrent));
		Frames(25);
		Assert.Equal(90, enemy.hpCurrent);
		Finished(110);
		Assert.Equal(0, hero.armorBuff);
	}

	[Fact]
	public void CurseWeakensTheTargetAndHurtsItInStages()
	{
		var s = Hero<NetSQCurse>(-10, 0, "Explosion", "Explosion2", "Esfera", "FX", "FX/Cilindro", "FX/Sphere_Curse");
		s.FXTargets = skill.transform.Find("FX"); s.timeToFinish = new[] { 2.5f }; s.timeToEffect1 = 0.5f; s.timeToEffect2 = 1;
		// The enemy effect becomes a damage buff of -5; by the end the enemy is at 80, twice the
		// -10 hit, and the FX object is off.
		hit.buffType = Buff.DamageBuff; hit.effectBuffValue = new[] { -5f };
		Use(enemy.gameObject);
		Frames(80);
		Assert.Equal(-5, enemy.damageBuff);
		Finished(200);
		Assert.Equal(80, enemy.hpCurrent);
		Assert.False(On(s.FXTargets));
	}

	[Fact]
	public void StormHealsTheHeroOnlyWhileInside()
	{
		var s = Hero<NetSQStorm>(-10, 10, "Explosion");
		s.stormEffect = Fx("Storm"); s.timeToFinish = new[] { 3f };
		// The enemy at (6,0,1) is next to the storm point (6,0,0). The hero, set to 50 after the
		// cast, stands in the storm for 60 frames and then leaves, ending at 60: healing counts
		// only while inside.
		enemy.transform.position = new Vector3(6, 0, 1);
		Use(null, new Vector3(6, 0, 0));
		hero.hpCurrent = 50;
		Frames(105);
		Assert.Equal(90, enemy.hpCurrent);
		hero.transform.position = new Vector3(6, 0, 0);
		Frames(60);
		hero.transform.position = Vector3.zero;
		Finished(160);
		Assert.Equal(60, hero.hpCurrent);
	}

	[Fact]
	public void SummoningPullsTheEnemyStunned()
	{
		var s = Hero<NetSQSummoning>(-5, 0, "Explosion");
		// The summoning wrapper sits on the skill next to the NetSQSummoning script.
		skill.gameObject.AddComponent<NetSummoningWrapper>();
		s.enemyEffectPivot = Fx("Pivot").gameObject; s.enemyEffect = Fx("Web").gameObject; s.trails = Fx("Trail").gameObject.AddComponent<TrailRenderer>();
		hit.StunTarget = true;
		// The stunned enemy shows movementBuff -5 while the trail is on; by the end it has been
		// pulled to (-3,0,0) with 5 damage, and the trail is off.
		Use(enemy.gameObject, new Vector3(-3, 0, 0));
		Frames(60);
		Assert.Equal((-5f, true), (enemy.movementBuff, s.trails.enabled));
		Finished(110);
		Assert.Equal((new Vector3(-3, 0, 0), 95, false), (enemy.transform.position, enemy.hpCurrent, s.trails.enabled));
	}

	[Fact]
	public void ClaimLifeDrainsTheEnemiesIntoTheCaster()
	{
		var s = Hero<NetSQueenClaimLife>(-10, 0, "Explosion", "Explosion2");
		s.FXTargets = new List<Transform> { Fx("Drain") }; s.timeToEffect = 0.5f; s.timeToFinish = 1;
		Use();
		// Hero health is lowered to 50 after the cast; it ends at 60 as the enemy loses 10, and
		// the ally stays at 100.
		hero.hpCurrent = 50;
		Frames(55);
		Assert.Equal(90, enemy.hpCurrent);
		Finished(55);
		Assert.Equal((60, 100), (hero.hpCurrent, ally.hpCurrent));
	}

	[Fact]
	public void CalledShotHitsAndParalyzesTheOpponent()
	{
		var s = Hero<NetSoultakerCalledShot>(-10, 0);
		s.shot = Fx("Shot"); s.hitEffect = Fx("Hit"); s.paralyzeEffect = Fx("Paralyze"); s.attackPivot = hero.transform;
		// The hit both damages and stuns: 90 health, movementBuff -5 and the paralyze effect on,
		// then off by the end.
		s.minDistance = 0.2f; s.effectDuration = new[] { 1f }; hit.StunTarget = true;
		Use(enemy.gameObject);
		Frames(105);
		Assert.Equal((90, -5f, true), (enemy.hpCurrent, enemy.movementBuff, On(s.paralyzeEffect)));
		Finished(110);
		Assert.False(On(s.paralyzeEffect));
	}

	[Fact]
	public void HornetNestLandsAndItsHornetStingsEachTick()
	{
		var s = Hero<NetSoultakerHornetNest>(-5, 0);
		s.hornetNestPivot = Fx("Pivot"); s.hornetNest = Fx("Nest"); s.explosionFX = Fx("Boom");
		// Two hornets with a maximum of 2; at 105 frames the first sits on the enemy and the
		// second is still off, and the enemy ends 10 down.
		s.hornets = new List<Transform> { Fx("Hornet1"), Fx("Hornet2") }; s.maximumHornets = 2; s.effectDuration = 2.5f;
		Use(null, new Vector3(2, 0, 0));
		Frames(105);
		Assert.Equal((enemy.transform.position, false), (s.hornets[0].position, On(s.hornets[1])));
		Finished(130);
		Assert.Equal(90, enemy.hpCurrent);
	}

	[Fact]
	public void RendingDashCutsTheEnemiesItRunsInto()
	{
		var s = Hero<NetSoultakerRendingDash>(-10, 0);
		s.blades = new[] { Fx("Blade").GetComponent<Animation>() }; s.trails = Fx("Trails");
		// A kinematic rigidbody on the hero and a second sphere collider on the skill. The hero
		// dashes to x=5, and the enemy at x=3 on the way loses 10.
		hero.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		skill.gameObject.AddComponent<SphereCollider>();
		enemy.transform.position = new Vector3(3, 0, 0);
		Use(null, new Vector3(5, 0, 0));
		Finished(160);
		Assert.Equal((new Vector3(5, 0, 0), 90, 100), (hero.transform.position, enemy.hpCurrent, ally.hpCurrent));
	}

	[Fact]
	public void DaggerHurtsTheEnemyAtTheCastersCost()
	{
		var s = Hero<NetSoultakerSacrificialDagger>(-10, -3);
		s.shot = Fx("Dagger"); s.hitEffect = Fx("Hit"); s.enemyEffect = Fx("Enemy"); s.casterEffect = Fx("Caster");
		// Enemy effect -10 and caster effect -3: the enemy ends at 70 and the hero at 91, which
		// fits three applications of each with effectTimes 2.5.
		s.attackPivot = hero.transform; s.minDistance = 0.2f; s.effectDuration = new[] { 1f }; s.effectTimes = 2.5f;
		Use(enemy.gameObject);
		Finished(165);
		Assert.Equal((70, 91, 100), (enemy.hpCurrent, hero.hpCurrent, ally.hpCurrent));
	}
}
