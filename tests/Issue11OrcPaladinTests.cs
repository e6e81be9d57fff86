/*
 * Builds heroes and a skill child the way their prefabs hold them, then runs Paladin skills in
 * both single-player and Net form, and Orc skills in single-player form, checking what each does
 * over time. SkillOf builds the caster, an ally at x=2 and an enemy at x=-2. It attaches the skill
 * with one enemy-team effect of -30 health and a damage buff, and keeps the three heroes and the
 * net flag in fields. Cast, Hit, OnCaster and CooledDown read those fields, so SkillOf must run
 * first in every test. Each shared check (Sweeps, Heals, Blinds, Flies) is called by one Net fact
 * and one single-player fact.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Pos = NetSkill.typePosition;

public class Issue11OrcPaladinTests : World
{
	/// <summary>
	/// Creates a named object with the given components and parents it under the component's
	/// transform, so skill parts and models sit as children the way a prefab holds them.
	/// </summary>
	static GameObject Child(Component parent, string name, params Type[] types)
	{
		var go = new GameObject(name, types);
		go.transform.parent = parent.transform;
		return go;
	}

	// A hero (single player or Net) as its prefab holds it.
	internal static dynamic Hero(bool net, string layer, float x)
	{
		// The object stays inactive until the end of this method, so Unity runs the components'
		// Awake and OnEnable only after every field below has been filled.
		var go = new GameObject(layer, typeof(uLinkNetworkView), typeof(Animation), typeof(SphereCollider), typeof(PlayMakerFSM), typeof(AudioSource), typeof(HeroStats), typeof(UIProgressBar)) { tag = "Hero" };
		go.SetActive(false);
		go.transform.position = new Vector3(x, 0, 0);
		// Hit and Heals count from this 100: a -30 hit leaves 70, and 50 + 40 gives 90.
		go.GetComponent<HeroStats>().hpMax = 100;
		// dynamic lets one builder fill the same-named fields on either NetAttributesController or
		// AttributesController; the caller gets back whichever one was added.
		dynamic a = net ? go.AddComponent<NetAttributesController>() : go.AddComponent<AttributesController>();
		a.behavior = go.GetComponent<PlayMakerFSM>(); a.soundEffect = go.GetComponent<AudioSource>(); a.heroStats = go.GetComponent<HeroStats>();
		a.myStringLayer = layer; a.characterModel = Child(go.transform, "Model", typeof(MeshRenderer));
		// Each per-skill array has one slot, because every test uses skill index 0 only.
		a.cooldownSkills = new float[1]; a.cooldownToCast = new float[1]; a.cooldownBar = new UIProgressBar[1]; a.heroRenderer = new List<Renderer>();
		// The assignment both stores the health manager on the attributes controller and yields
		// it, so h is filled the same way in either form.
		dynamic h = net ? a.NetHealthManager = go.AddComponent<NetHealthManager>() : a.healthManager = go.AddComponent<HealthManager>();
		h.barRenderer = new Renderer[0]; h.healthBar = go.GetComponent<UIProgressBar>();
		// The single-player SkillController starts with no skills; SkillOf replaces that list with
		// the skill it builds.
		if (net) go.AddComponent<NetSkillController>().cancelIcon = new List<GameObject>();
		else go.AddComponent<SkillController>().skills = new Skill[0];
		go.SetActive(true);
		return a;
	}

	/// <summary>
	/// Set by SkillOf and read by Cast, Hit, CooledDown and the test bodies; xUnit creates a new
	/// instance for each fact, so nothing carries over between tests.
	/// </summary>
	dynamic hero, ally, enemy;
	bool net;

	// The hero's skill child as its prefab holds it, an ally and an enemy in its area, one effect.
	dynamic SkillOf<T>(Action<dynamic> set, Pos pos = Pos.HeroStay) where T : MonoBehaviour
	{
		// The form is decided by the type name alone: NetPaladinSweep gives true, while
		// PaladinSweep or OrcLeap give false.
		net = typeof(T).Name.StartsWith("Net");
		// The ally at x=2 and the enemy at x=-2 both lie inside the radius-3 trigger set below, so
		// Hit can tell a team-filtered effect from one that hits everyone.
		hero = Hero(net, "BlueSide", 0); ally = Hero(net, "BlueSide", 2); enemy = Hero(net, "RedSide", -2);
		var go = Child(hero, "Skill", typeof(AudioSource), typeof(MeshRenderer), typeof(SphereCollider));
		// Kept inactive until the effect and the test's own fields are set by set(s), so the skill
		// components are enabled with those values already in place.
		go.SetActive(false);
		// Both forms carry NetSkillEffect; only the Net form adds the network view, the FSM and
		// the Net skill parts.
		foreach (Type t in net ? new[] { typeof(uLinkNetworkView), typeof(PlayMakerFSM), typeof(NetSkill), typeof(NetSkillPosition), typeof(NetSkillTargets), typeof(NetSkillEffect) }
			: new[] { typeof(Skill), typeof(SkillPosition), typeof(SkillTargets), typeof(NetSkillEffect) }) go.AddComponent(t);
		dynamic s = go.AddComponent<T>();
		s.cooldown = new[] { 5f };
		go.GetComponent<SphereCollider>().radius = 3;
		go.GetComponent<SphereCollider>().isTrigger = true;
		if (net) go.GetComponent<NetSkill>().positionType = pos;
		var e = go.GetComponent<NetSkillEffect>();
		// Default effect: one application of -30 health to enemy heroes, so Hit expects 100 - 30 =
		// 70 on the enemy and an untouched ally.
		e.affectHeroes = true; e.targetType = NetSkillEffect.typeTarget.EnemyTeam; e.effectHealthValue = new[] { -30f };
		// The damage buff of 10 for 9 stays in place when OnCaster redirects the effect, which is
		// what Possession checks on the caster.
		e.buffType = NetAttributesController.BuffType.DamageBuff; e.effectBuffValue = new[] { 10f }; e.effectDuration = new[] { 9f }; e.applicationTimes = new[] { 1 }; e.applicationIntervals = new[] { 0f };
		set(s);
		go.SetActive(true);
		// Net registers the skill in slot 0 at level 1; single player makes its Skill component
		// the only entry in the list.
		if (net) { hero.skillController.skillLevels[0] = 1; hero.skillController.SetSkillSlot(0, go); }
		else hero.skillController.skills = new Skill[] { go.GetComponent<Skill>() };
		Frames(2);
		return s;
	}

	// Net casts through the hero's skill slot; single player sends ActivateSkill as Skill.Trigger does.
	void Cast(Component s, int frames)
	{
		if (!net) s.SendMessage("ActivateSkill", 0); else hero.skillController.UseSkill(0);
		// A frames value of 0 lets the caller check the state right after the cast, as
		// CooledDown's Net branch and Flies do.
		Frames(frames);
	}

	// The effect reached the enemy in the area, not the ally.
	bool Hit() => enemy.hpCurrent == 70 && ally.hpCurrent == 100;

	// The skill's effect on its caster alone: a heal or the damage buff.
	static void OnCaster(Component s, float hp)
	{
		var e = s.GetComponent<NetSkillEffect>();
		// Only the target and the health value change, so the damage buff set in SkillOf remains:
		// Possession passes 0 to check just the buff, and Regeneration passes 10 to heal.
		e.targetType = NetSkillEffect.typeTarget.CasterOnly; e.effectHealthValue = new[] { hp };
	}

	// Over: the cooldown runs and a second cast is refused.
	void CooledDown(Component s)
	{
		Frames(1);
		// A cooldown still above zero after the skill ends, counted from the 5 set in SkillOf.
		Assert.True(hero.cooldownToCast[0] > 0);
		if (!net) Assert.False(s.GetComponent<Skill>().CheckUseConditions());
		else { Cast(s, 0); Assert.Equal(NetSkillController.state.Ready, hero.skillController.skillState[0]); }
	}

	void Sweeps(Component sweep)
	{
		// After 10 frames the sweep is visible and has hit no one; 15 frames later it is hidden
		// and has hit the enemy only, so the damage lands between the two checks.
		Cast(sweep, 10);
		Assert.True(sweep.renderer.enabled && !Hit());
		Frames(15);
		Assert.True(!sweep.renderer.enabled && Hit());
		CooledDown(sweep);
	}

	[Fact]
	public void NetSweep() => Sweeps(SkillOf<NetPaladinSweep>(s => { }));

	[Fact]
	public void Sweep() => Sweeps(SkillOf<PaladinSweep>(s => s.trails = new TrailRenderer[0]));

	// Lay On Hands heals its target, the ally, and shows a pooled effect there.
	void Heals(Component lay)
	{
		var e = lay.GetComponent<NetSkillEffect>();
		// Turns the default damage into a 40 heal for the ally team: the ally goes from 50 to 90
		// while the enemy stays at 100.
		e.targetType = NetSkillEffect.typeTarget.AllyTeam; e.effectHealthValue = new[] { 40f };
		((dynamic)lay.GetComponent<Skill>()).target = ally.gameObject;
		ally.hpCurrent = 50;
		Cast(lay, 30);
		Assert.True(ally.hpCurrent == 90 && enemy.hpCurrent == 100);
		// The pooled effect is found by the "(Clone)" name Unity gives an instantiated copy of the
		// HealFX prefab, and by its position matching the ally's.
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "HealFX(Clone)" && t.position == ally.transform.position);
		CooledDown(lay);
	}

	[Fact]
	public void NetLayOnHands() => Heals(SkillOf<NetPaladinLayOnHands>(s => s.healingFXPrefab = new GameObject("HealFX").transform));

	[Fact]
	public void LayOnHands() => Heals(SkillOf<PaladinLayOnHands>(s => s.healingFXPrefab = new GameObject("HealFX").transform));

	void Blinds(Component blind)
	{
		// The Sky child is the part whose animation and renderer the checks below read.
		var sky = Child(blind, "Sky", typeof(Animation), typeof(MeshRenderer));
		Cast(blind, 30);
		// At 30 frames the sky animation plays, the skill has shrunk below scale 1 and no damage
		// has landed; the hit follows within 35 frames and the sky is hidden within 100 more.
		Assert.True(sky.animation.IsPlaying("blinding_sky_anima") && sky.renderer.enabled && blind.transform.localScale.x < 0.99f && !Hit());
		Frames(35);
		Assert.True(Hit());
		Frames(100);
		Assert.False(sky.renderer.enabled);
		CooledDown(blind);
	}

	[Fact]
	public void NetBlindingLight() => Blinds(SkillOf<NetPaladinBlindingLight>(s => { s.timeToFinish = new[] { 2f }; s.trails = new TrailRenderer[0]; }));

	[Fact]
	public void BlindingLight() => Blinds(SkillOf<PaladinBlindingLight>(s => { s.timeToFinish = new[] { 2f }; s.trails = new TrailRenderer[0]; }));

	// Eagle Flight: takes off, the sword's fire strikes, lands on the target, fades.
	void Flies(Component eagle)
	{
		// The enemy, and below the skill, are moved to x=-6, outside the area around the hero's
		// start, so Hit holds only if the effect lands at the flight's end point.
		Vector3 to = enemy.transform.position = Vector3.left * 6;
		// The flight looks for these children by name; only Fire, under the sword, is kept for a
		// check.
		Child(eagle, "EagleFlight", typeof(Animation));
		Child(eagle, "BlindingBall");
		var sword = Child(eagle, "BrightAndMagicSwordOfHeavens").transform;
		Child(sword, "Sword", typeof(Animation), typeof(MeshRenderer));
		var fire = Child(sword, "Fire");
		eagle.transform.position = to;
		Cast(eagle, 0);
		// The Net form is built with Pos.Local and is sent FinishAnticipation right after the
		// cast.
		if (net) eagle.SendMessage("FinishAnticipation");
		Frames(55);
		// During the flight the hero model is hidden; it is back by frame 105, with the hero at
		// the landing point and the enemy hit.
		Assert.False(hero.characterModel.activeSelf);
		Frames(30);
		Assert.True(fire.activeInHierarchy);
		Frames(20);
		Assert.True(hero.characterModel.activeSelf);
		Assert.True(hero.transform.position == to && Hit());
		Frames(100);
		// By the end the fire is gone and the skill is parented to the hero again.
		Assert.True(!fire.activeInHierarchy && eagle.transform.parent == hero.transform);
		CooledDown(eagle);
	}

	[Fact]
	public void NetEagleFlight() => Flies(SkillOf<NetPaladinEagleFlight>(s => s.fadeOutDelay = s.fadeOutTime = 0.5f, Pos.Local));

	[Fact]
	public void EagleFlight() => Flies(SkillOf<PaladinEagleFlight>(s => s.fadeOutDelay = s.fadeOutTime = 0.5f));

	[Fact]
	public void Leap()
	{
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		var fx = new GameObject();
		// At 20 frames the hero is mid-jump above y=1; at 40 it has landed at x=-6, playing
		// skill2c with the FX on and the enemy hit; at 80 the FX is off.
		var leap = SkillOf<OrcLeap>(s => { s.FX = fx; s.jumpingTime = 0.5f; s.timeToEffect = 0.2f; s.timeToFinish = 1.5f; });
		// Skill and enemy both sit at x=-6, away from the hero's start, so the hit proves the
		// effect lands where the hero comes down.
		leap.transform.position = enemy.transform.position = Vector3.left * 6;
		Cast(leap, 20);
		Assert.True(hero.transform.position.y > 1);
		Frames(20);
		Assert.Equal(Vector3.left * 6, hero.transform.position);
		Assert.True(hero.animation.IsPlaying("skill2c") && fx.activeSelf && Hit());
		Frames(40);
		Assert.True(!fx.activeSelf && leap.transform.parent == hero.transform);
		CooledDown(leap);
	}

	[Fact]
	public void Possession()
	{
		// The hero model's material starts with no texture, so once the skill ends, mainTexture
		// must be back to none while the rage texture shows during it.
		var rage = new Material { mainTexture = new Texture2D() };
		var fx = new GameObject();
		// OnCaster(s, 0) points the effect at the caster with no health change, which leaves the
		// damage buff of 10 checked below; effectScallingProportion 2 gives the FX a scale of 2.
		var possession = SkillOf<OrcPossession>(s => { s.timeToFinish = new[] { 1f }; s.timeToEffect = 0.1f; s.FX = fx; s.effectTexture = new[] { rage }; s.effectScallingTime = 0.2f; s.effectScallingProportion = 2; OnCaster(s, 0); });
		Material model = hero.characterModel.renderer.material;
		Cast(possession, 20);
		Assert.True(model.mainTexture == rage.mainTexture && fx.transform.localScale == Vector3.one * 2 && hero.damageBuff == 10);
		Frames(40);
		Assert.False(model.mainTexture || fx.activeSelf);
		CooledDown(possession);
	}

	[Fact]
	public void Regeneration()
	{
		var fx = new GameObject();
		// The caster is healed by 10 each time: from 50 the test expects 70 after 25 frames and 80
		// after 55, with the FX off by then.
		var regen = SkillOf<OrcRegeneration>(s => { s.timeToFinish = new[] { 0.9f }; s.timeToEffect = 0.1f; s.effectFrequency = 0.3f; s.FX = fx; OnCaster(s, 10); });
		hero.hpCurrent = 50;
		Cast(regen, 25);
		Assert.True(fx.activeSelf && hero.hpCurrent == 70);
		Frames(30);
		Assert.False(fx.activeSelf || hero.hpCurrent != 80);
		CooledDown(regen);
	}

	[Fact]
	public void ViciousSwing()
	{
		var swing = SkillOf<OrcViciousSwing>(s => { s.timeToEffect = 0.2f; s.timeToFinish = 0.5f; });
		var trail = Child(swing, "Trail", typeof(TrailRenderer)).GetComponent<TrailRenderer>();
		// Trail and Explosion are children of the skill; the explosion starts inactive so the test
		// can see the swing turn it on.
		var explosion = Child(swing, "Explosion");
		explosion.SetActive(false);
		Cast(swing, 7);
		// At 7 frames the trail shows and nothing has hit yet; by 12 frames the explosion is on
		// and the enemy has been hit; by 27 both trail and explosion are off.
		Assert.True(trail.enabled && !Hit());
		Frames(5);
		Assert.True(explosion.activeSelf && Hit());
		Frames(15);
		Assert.False(trail.enabled || explosion.activeSelf);
		CooledDown(swing);
	}
}
