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
	NetSkillEffect hit, self;

	static NetAttributesController Unit(string layer, Vector3 pos)
	{
		var go = new GameObject(layer) { tag = "Hero" };
		go.SetActive(false);
		go.transform.position = pos;
		foreach (var t in new[] { typeof(uLinkNetworkView), typeof(SphereCollider), typeof(SkinAttributes) }) go.AddComponent(t);
		var a = go.AddComponent<NetAttributesController>();
		a.NetHealthManager = go.AddComponent<NetHealthManager>();
		a.NetHealthManager.healthBar = new GameObject("Bar").AddComponent<UIProgressBar>();
		a.behavior = go.AddComponent<PlayMakerFSM>();
		a.heroStats = go.AddComponent<HeroStats>();
		a.heroStats.hpMax = 100; a.heroStats.movement = 5; a.heroStats.damage = 10; a.myStringLayer = layer;
		a.cooldownSkills = new float[1]; a.cooldownToCast = new float[1]; a.cooldownBar = new UIProgressBar[1];
		a.cooldownItems = a.cooldownToUseItem = new float[0];
		a.heroRenderer = new List<Renderer> { go.AddComponent<MeshRenderer>() };
		a.characterModel = new GameObject("Model");
		go.SetActive(true);
		return a;
	}

	// The hero with its skill as the prefab holds it (an enemy effect and a caster effect), an ally and an enemy in range.
	T Hero<T>(float enemyHp, float casterHp, params string[] children) where T : MonoBehaviour
	{
		hero = Unit("BlueSide", Vector3.zero);
		hero.gameObject.AddComponent<Animation>();
		new GameObject("Sword", typeof(TrailRenderer)).transform.parent = hero.transform;
		controller = hero.gameObject.AddComponent<NetSkillController>();
		controller.cancelIcon = new List<GameObject>();
		ally = Unit("BlueSide", new Vector3(1, 0, 0));
		enemy = Unit("RedSide", new Vector3(2, 0, 0));
		var go = new GameObject("Skill");
		go.transform.parent = hero.transform;
		foreach (var t in new[] { typeof(uLinkNetworkView), typeof(PlayMakerFSM), typeof(AudioSource), typeof(NetSkillPosition), typeof(NetSkillTargets) }) go.AddComponent(t);
		var area = go.AddComponent<SphereCollider>();
		area.isTrigger = true; area.radius = 3;
		foreach (string path in children)
		{
			int i = path.LastIndexOf('/');
			Fx(path.Substring(i + 1)).parent = i < 0 ? go.transform : go.transform.Find(path.Substring(0, i));
		}
		hit = Effect(go, Target.EnemyTeam, enemyHp);
		self = Effect(go, Target.CasterOnly, casterHp);
		skill = go.AddComponent<NetSkill>();
		skill.positionType = NetSkill.typePosition.HeroLocal;
		controller.skill[0] = go; controller.skillLevels[0] = 1;
		T script = go.AddComponent<T>();
		script.GetType().GetField("cooldown").SetValue(script, new float[] { 5 });
		return script;
	}

	static NetSkillEffect Effect(GameObject go, Target target, float hp)
	{
		var e = go.AddComponent<NetSkillEffect>();
		e.affectHeroes = true; e.targetType = target; e.applyBeforeFirstInterval = true;
		e.effectHealthValue = new[] { hp }; e.effectHealthValueIncreasePerApplication = new[] { 0f };
		e.effectBuffValue = new[] { 10f }; e.effectDuration = new[] { 9f }; e.stunDuration = new[] { 1f };
		e.applicationTimes = new[] { 1 }; e.applicationIntervals = new[] { 0.2f };
		return e;
	}

	static Transform Fx(string name)
	{
		var go = new GameObject(name, typeof(MeshRenderer), typeof(Animation), typeof(ParticleEmitter));
		go.SetActive(false);
		return go.transform;
	}

	GameObject Manager(params (Target, float)[] effects)
	{
		GameObject m = skill.transform.Find("Manager").gameObject;
		m.SetActive(true);
		foreach (var (t, hp) in effects) Effect(m, t, hp);
		m.AddComponent<SkillEffectManager>();
		return m;
	}

	// Activated on the server side (in-process): on the hero, at a chosen point, or on an opponent.
	void Use(GameObject opponent = null, Vector3? point = null)
	{
		controller.StartMe();
		Frames(2);
		skill.opponent = opponent;
		if (point != null) skill.positionType = NetSkill.typePosition.Local;
		controller.UseSkill(0);
		if (point != null)
		{
			var position = skill.GetComponent<NetSkillPosition>();
			position.SetTarget(point.Value);
			position.FinishAnticipation();
		}
		Assert.Equal(5, hero.cooldownToCast[0], 1);
	}

	void Finished(int frames)
	{
		Frames(frames);
		Assert.Equal(NetSkillController.state.Ready, controller.skillState[0]);
	}

	static bool Active(Component c) => c.gameObject.activeSelf;

	[Fact]
	public void CaladbolgSlowsTheHeroWhileItsSwordStrikesEachTickThenRestoresIt()
	{
		var s = Hero<NetRedStormCaladbolg>(0, 0, "GlowWeapon");
		s.damageEffect = hit; s.wave = Fx("Wave");
		s.scaleFactor = new[] { 2f }; s.speedFactor = new[] { 0.5f }; s.minSpeed = new[] { 1f };
		s.damageMultiplier = new[] { 1f }; s.constDamage = new[] { 5f }; s.updateTick = 0.4f;
		skill.waveDuration = 1;
		Use();
		Frames(51);
		Assert.Equal(2.5f, hero.movement);
		Assert.Equal(85, enemy.hpCurrent);
		Finished(110);
		Assert.Equal(55, enemy.hpCurrent);
		Assert.Equal(100, ally.hpCurrent);
		Assert.Equal(5, hero.movement);
		Assert.False(Active(s.wave));
	}

	[Fact]
	public void ChargeRunsTowardThePointHitsThereAndGivesTheMaterialBack()
	{
		var s = Hero<NetRedStormCharge>(-20, 0, "GlowWeapon", "Explosion");
		s.distance = 4; s.skillEffects = new[] { hit }; s.chargeEffect = new[] { Fx("Dust") };
		enemy.transform.position = new Vector3(5, 0, 0);
		Material standard = hero.heroRenderer[0].material;
		Use(null, new Vector3(6, 0, 0));
		Frames(25);
		Assert.False(hero.collider.enabled);
		Assert.NotSame(standard, hero.heroRenderer[0].material);
		Frames(30);
		Assert.Equal(new Vector3(4, 0, 0), hero.transform.position);
		Assert.Equal(80, enemy.hpCurrent);
		Finished(100);
		Assert.Same(standard, hero.heroRenderer[0].material);
		Assert.True(hero.collider.enabled);
	}

	[Fact]
	public void PushThroughHitsTheEnemiesAndSpeedsTheHeroForItsDuration()
	{
		var s = Hero<NetRedStormPushThrough>(-10, 0, "Sparkle", "Sparkle/Fx");
		s.duration = new[] { 1f };
		self.buffType = Buff.MovementBuff;
		Use();
		Frames(52);
		Assert.Equal(90, enemy.hpCurrent);
		Assert.Equal(10, hero.movementBuff);
		Assert.True(skill.transform.Find("Sparkle").gameObject.activeSelf);
		Finished(105);
		Assert.False(skill.transform.Find("Sparkle").gameObject.activeSelf);
	}

	[Fact]
	public void ShatterBlowArmsTheHeroSoundsThenCracksTheGround()
	{
		var s = Hero<NetRedStormShatterBlow>(-10, 0, "GlowWeapon", "Ultimate", "Ultimate/Explosion", "Ultimate/Crack", "Ultimate/Rocks", "Ultimate/Rocks/Rock", "Ultimate/Dust");
		s.selfEffect = self;
		self.buffType = Buff.ArmorBuff;
		skill.audio.clip = new AudioClip();
		Use();
		Frames(30);
		Assert.Equal(10, hero.armorBuff);
		Assert.True(skill.audio.isPlaying);
		Assert.Equal(100, enemy.hpCurrent);
		Frames(25);
		Assert.Equal(90, enemy.hpCurrent);
		Finished(110);
		Assert.Equal(0, hero.armorBuff);
		Assert.Equal(100, ally.hpCurrent);
	}

	[Fact]
	public void CurseFliesToTheTargetWeakensItAndHurtsItInStages()
	{
		var s = Hero<NetSQCurse>(-10, 0, "Explosion", "Explosion2", "Esfera", "FX", "FX/Cilindro", "FX/Plane_CurseDown1", "FX/Plane_CurseDown2", "FX/Sphere_Curse", "FX/Cilindro_CurseFinish1", "FX/Cilindro_CurseFinish2");
		s.FXTargets = skill.transform.Find("FX");
		s.timeToFinish = new[] { 2.5f }; s.timeToEffect1 = 0.5f; s.timeToEffect2 = 1;
		hit.buffType = Buff.DamageBuff; hit.effectBuffValue = new[] { -5f };
		Use(enemy.gameObject);
		Frames(80);
		Assert.Equal(-5, enemy.damageBuff);
		Assert.True(Active(s.FXTargets));
		Frames(50);
		Assert.True(s.FXTargets.Find("Cilindro").gameObject.activeSelf);
		Finished(150);
		Assert.Equal(80, enemy.hpCurrent);
		Assert.False(Active(s.FXTargets));
	}

	[Fact]
	public void StormStrikesAtThePointAndHealsTheHeroOnlyWhileInside()
	{
		var s = Hero<NetSQStorm>(-10, 10, "Explosion");
		s.stormEffect = Fx("Storm"); s.timeToFinish = new[] { 3f };
		enemy.transform.position = new Vector3(6, 0, 1);
		Use(null, new Vector3(6, 0, 0));
		hero.hpCurrent = 50;
		Frames(105);
		Assert.Equal(90, enemy.hpCurrent);
		hero.transform.position = new Vector3(6, 0, 0);
		Frames(60);
		Assert.Equal(60, hero.hpCurrent);
		hero.transform.position = Vector3.zero;
		Finished(160);
		Assert.Equal(60, hero.hpCurrent);
		Assert.False(Active(s.stormEffect));
	}

	[Fact]
	public void SummoningPullsTheEnemyToThePointStunnedWithTrailAndFade()
	{
		var s = Hero<NetSQSummoning>(-5, 0, "Explosion");
		skill.gameObject.AddComponent<NetSummoningWrapper>();
		s.enemyEffectPivot = Fx("Pivot").gameObject; s.enemyEffect = Fx("Web").gameObject;
		s.trails = new GameObject("Trail").AddComponent<TrailRenderer>();
		hit.StunTarget = true;
		Use(enemy.gameObject, new Vector3(-3, 0, 0));
		Frames(60);
		Assert.Equal(-5, enemy.movementBuff);
		Assert.True(s.trails.enabled);
		Frames(50);
		Assert.Equal(new Vector3(-3, 0, 0), enemy.transform.position);
		Finished(60);
		Assert.False(s.trails.enabled);
		Assert.Equal(95, enemy.hpCurrent);
	}

	[Fact]
	public void ClaimLifeDrainsTheEnemiesAroundIntoTheCaster()
	{
		var s = Hero<NetSQueenClaimLife>(-10, 0, "Explosion", "Explosion2");
		s.FXTargets = new List<Transform> { Fx("Drain1"), Fx("Drain2") };
		s.timeToEffect = 0.5f; s.timeToFinish = 1;
		Use();
		hero.hpCurrent = 50;
		Frames(55);
		Assert.Equal(90, enemy.hpCurrent);
		Assert.True(Active(s.FXTargets[0]) && !Active(s.FXTargets[1]));
		Finished(55);
		Assert.Equal(60, hero.hpCurrent);
		Assert.Equal(100, ally.hpCurrent);
	}

	[Fact]
	public void CalledShotFliesToTheOpponentHitsAndParalyzesIt()
	{
		var s = Hero<NetSoultakerCalledShot>(-10, 0);
		s.shot = Fx("Shot"); s.hitEffect = Fx("Hit"); s.paralyzeEffect = Fx("Paralyze"); s.attackPivot = hero.transform;
		s.minDistance = 0.2f; s.effectDuration = new[] { 1f };
		hit.StunTarget = true;
		Use(enemy.gameObject);
		Frames(75);
		Assert.True(Active(s.shot));
		Frames(30);
		Assert.Equal(90, enemy.hpCurrent);
		Assert.Equal(-5, enemy.movementBuff);
		Assert.True(Active(s.paralyzeEffect));
		Finished(110);
		Assert.False(Active(s.paralyzeEffect));
	}

	[Fact]
	public void HornetNestLandsAndItsHornetsStingTheEnemyEachTick()
	{
		var s = Hero<NetSoultakerHornetNest>(-5, 0);
		s.hornetNestPivot = Fx("Pivot"); s.hornetNest = Fx("Nest"); s.explosionFX = Fx("Explosion");
		s.hornets = new List<Transform> { Fx("Hornet1"), Fx("Hornet2") };
		s.maximumHornets = 2; s.effectDuration = 2.5f;
		Use(null, new Vector3(2, 0, 0));
		Frames(105);
		Assert.True(Active(s.hornets[0]) && !Active(s.hornets[1]));
		Assert.Equal(enemy.transform.position, s.hornets[0].position);
		Finished(130);
		Assert.Equal(90, enemy.hpCurrent);
		Assert.False(Active(s.hornets[0]));
	}

	[Fact]
	public void RendingDashCutsTheEnemiesItRunsInto()
	{
		var s = Hero<NetSoultakerRendingDash>(0, 0, "Manager");
		Manager((Target.EnemyTeam, -10));
		s.blades = new[] { Fx("Blade").GetComponent<Animation>() }; s.trails = Fx("Trails");
		hero.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		skill.gameObject.AddComponent<SphereCollider>();
		enemy.transform.position = new Vector3(3, 0, 0);
		Use(null, new Vector3(5, 0, 0));
		Frames(75);
		Assert.True(Active(s.trails));
		Frames(35);
		Assert.Equal(new Vector3(5, 0, 0), hero.transform.position);
		Assert.Equal(90, enemy.hpCurrent);
		Assert.Equal(100, ally.hpCurrent);
		Finished(50);
		Assert.False(Active(s.trails));
	}

	[Fact]
	public void SacrificialDaggerDrainsTheEnemyAtTheCastersCost()
	{
		var s = Hero<NetSoultakerSacrificialDagger>(0, 0, "Manager");
		Manager((Target.EnemyTeam, -10), (Target.CasterOnly, -3));
		s.shot = Fx("Dagger"); s.hitEffect = Fx("Hit"); s.enemyEffect = Fx("Enemy"); s.casterEffect = Fx("Caster");
		s.attackPivot = hero.transform; s.minDistance = 0.2f; s.effectDuration = new[] { 1f }; s.effectTimes = 2.5f;
		Use(enemy.gameObject);
		Frames(105);
		Assert.Equal(90, enemy.hpCurrent);
		Assert.True(s.casterEffect.particleEmitter.emit);
		Finished(60);
		Assert.Equal(70, enemy.hpCurrent);
		Assert.Equal(91, hero.hpCurrent);
		Assert.Equal(100, ally.hpCurrent);
		Assert.False(s.casterEffect.particleEmitter.emit);
	}
}
