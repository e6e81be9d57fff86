using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Eff = NetAttributesController.EffectManagement;

/// <summary>Stands for a hero's skill script: it records the messages the pipeline sends it.</summary>
public class SkillScriptProbe : MonoBehaviour
{
	public int activations, level = -1;
	public bool passive;
	void ActivateSkill(int indexLevel) { activations++; level = indexLevel; }
	void ActivatePassive(int indexLevel) { passive = true; }
	void DeactivatePassive(int indexLevel) { passive = false; }
}

public class Issue10SkillTests : World
{
	static Camera cam;

	// Objects are built inactive and woken once set, as a prefab's Inspector values precede Awake.
	static T Make<T>(string name, string layer, Transform parent, Vector3 pos, Action<GameObject> set) where T : Component
	{
		var go = new GameObject(name) { layer = LayerMask.NameToLayer(layer) };
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.position = pos;
		go.AddComponent<SphereCollider>();
		set(go);
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	static NetAttributesController Unit(string layer, Vector3 pos, string tag = "Hero", Action<NetAttributesController> set = null) =>
		Make<NetAttributesController>(tag, layer, null, pos, go => {
			go.tag = tag;
			go.AddComponent<uLinkNetworkView>();
			var a = go.AddComponent<NetAttributesController>();
			a.NetHealthManager = go.AddComponent<NetHealthManager>();
			a.NetHealthManager.healthBar = go.AddComponent<UIProgressBar>();
			a.NetHealthManager.barRenderer = new Renderer[0];
			a.behavior = go.AddComponent<PlayMakerFSM>();
			a.soundEffect = go.AddComponent<AudioSource>();
			a.heroStats = go.AddComponent<HeroStats>();
			a.heroStats.hpMax = a.hpMax = 100; a.heroStats.damage = a.damage = 10; a.xpNextLevel = 100; a.myStringLayer = layer;
			a.characterType = tag == "Hero" ? NetAttributesController.CharacterType.Hero : NetAttributesController.CharacterType.Minion;
			a.cooldownSkills = new float[6]; a.cooldownToCast = new float[6]; a.cooldownBar = new UIProgressBar[6];
			a.cooldownItems = a.cooldownToUseItem = new float[0];
			a.spawnPoint = go.transform; a.heroRenderer = new List<Renderer>();
			set?.Invoke(a);
		});

	static NetSkillController Hero(Action<NetAttributesController> set = null)
	{
		cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 20, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		var c = Unit("BlueSide", Vector3.zero, "Hero", a => { a.gameObject.AddComponent<NetSkillController>().cancelIcon = new List<GameObject>(); set?.Invoke(a); });
		return c.GetComponent<NetSkillController>();
	}

	static NetSkill AddSkill(NetSkillController c, int slot, NetSkill.typePosition type, Action<GameObject> set = null)
	{
		c.skill[slot] = Make<NetSkill>("Skill" + slot, "Ignore Raycast", c.transform, c.transform.position, go => {
			go.AddComponent<uLinkNetworkView>();
			go.AddComponent<PlayMakerFSM>();
			go.GetComponent<SphereCollider>().isTrigger = true;
			go.GetComponent<SphereCollider>().radius = 3;
			go.AddComponent<NetSkillPosition>();
			go.AddComponent<NetSkillTargets>();
			go.AddComponent<SkillScriptProbe>();
			var s = go.AddComponent<NetSkill>();
			s.positionType = type;
			s.customRange = true;
			s.skillRange = 6;
			set?.Invoke(go);
		}).gameObject;
		c.skillLevels[slot] = c.maxSkillLevels[slot] = 1;
		return c.skill[slot].GetComponent<NetSkill>();
	}

	static void Tap(Vector3 world)
	{
		Input.mousePosition = cam.WorldToScreenPoint(world);
		Input.SetMouseButton(0, true);
		Frames(1);
		Input.SetMouseButton(0, false);
		Frames(1);
	}

	[Fact]
	public void CastOnTappedOpponentInRangeElseFails()
	{
		NetSkillController c = Hero();
		NetSkill s = AddSkill(c, 0, NetSkill.typePosition.Opponent);
		var enemy = new GameObject("Enemy") { layer = LayerMask.NameToLayer("MainCameraRed") };
		var body = new GameObject("Body");
		body.AddComponent<SphereCollider>();
		body.transform.parent = enemy.transform;
		enemy.transform.position = new Vector3(4, 0, 0);
		c.StartMe();
		Frames(1);

		c.UseSkill(0);
		Assert.Equal(NetSkillController.state.Anticipation, c.skillState[0]);
		Tap(enemy.transform.position);
		var probe = s.GetComponent<SkillScriptProbe>();
		Assert.Equal(0, probe.level);
		Assert.Same(enemy, s.opponent);
		Assert.Equal(NetSkillController.state.Using, c.skillState[0]);
		Assert.True(c.inGray[0]);

		s.SetFinishedSkill();
		enemy.transform.position = new Vector3(0, 0, 8);
		c.UseSkill(0);
		Tap(enemy.transform.position);
		Assert.Equal(1, probe.activations);
		Assert.Equal(NetSkillController.state.Ready, c.skillState[0]);
		Assert.Contains("OnFailSkill", s.GetComponent<PlayMakerFSM>().Fsm.Events);

		c.GetComponent<NetAttributesController>().cooldownToCast[0] = 5;
		c.UseSkill(0);
		Assert.Equal(NetSkillController.state.Ready, c.skillState[0]);
	}

	[Fact]
	public void LevelUpSpendsPointsUltimateWaitsAndPassiveSwitches()
	{
		NetSkillController c = Hero(a => { a.skillPoints = 2; a.nextUltimateSkill = 6; });
		NetSkill passive = AddSkill(c, 0, NetSkill.typePosition.HeroStay, go => go.GetComponent<NetSkill>().isPassive = true);
		AddSkill(c, 1, NetSkill.typePosition.Opponent);
		c.skillLevels[0] = c.skillLevels[1] = 0;
		c.StartMe();
		c.LevelUpSkill(1);
		Assert.Equal(0, c.skillLevels[1]);
		c.LevelUpSkill(0);
		c.LevelUpSkill(0);
		Assert.Equal(1, c.skillLevels[0]);
		Assert.Equal(1, c.GetComponent<NetAttributesController>().skillPoints);
		Assert.True(passive.GetComponent<SkillScriptProbe>().passive);
		c.DeactivateAllPassive();
		Assert.False(passive.GetComponent<SkillScriptProbe>().passive);
	}

	[Fact]
	public void AreaKeepsTeamsAndEffectsHitTheirTeamWithAuras()
	{
		NetSkillController c = Hero();
		NetSkill s = AddSkill(c, 0, NetSkill.typePosition.HeroStay, go => {
			var fx = new GameObject("Effects");
			fx.transform.parent = go.transform;
			var hit = fx.AddComponent<NetSkillEffect>();
			hit.targetType = NetSkillEffect.typeTarget.EnemyTeam;
			hit.affectHeroes = true;
			hit.effectHealthValue = new[] { -30f };
			hit.effectManagement = Eff.Permanent;
			var aura = fx.AddComponent<NetSkillEffect>();
			aura.targetType = NetSkillEffect.typeTarget.AllyTeam;
			aura.affectMinions = true;
			aura.effectManagement = Eff.Aura;
			aura.buffType = NetAttributesController.BuffType.DamageBuff;
			aura.effectBuffValue = new[] { 5f };
			aura.effectHealthValue = new[] { 0f };
			aura.effectDuration = aura.applicationIntervals = new[] { 0f };
			aura.applicationTimes = new[] { 1 };
		});
		NetAttributesController enemy = Unit("RedSide", new Vector3(2, 0, 0));
		NetAttributesController ally = Unit("BlueSide", new Vector3(0, 0, 2), "Minion");
		c.StartMe();
		Frames(2);
		Assert.Contains(enemy.gameObject, s.redTeam);
		Assert.Single(ally.listBuffAttributes);

		s.opponent = enemy.gameObject;
		Frames(1);
		Assert.True(s.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmBool("isValid").Value);
		s.ApplyEffectCurrent();
		Assert.Equal(70, enemy.hpCurrent);
		Assert.Equal(100, ally.hpCurrent);

		ally.transform.position = new Vector3(0, 0, 9);
		enemy.transform.position = new Vector3(9, 0, 0);
		Frames(2);
		Assert.Empty(s.redTeam);
		Assert.True(ally.listBuffAttributes[0].outrangedAura);
		Assert.False(s.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmBool("isValid").Value);
	}

	[Fact]
	public void ShotFliesToTargetAndHits()
	{
		NetAttributesController shooter = Unit("BlueSide", Vector3.zero), target = Unit("RedSide", new Vector3(5, 0, 0));
		var shot = new GameObject("Shot").AddComponent<NetAmmunition>();
		shot.transform.parent = shooter.transform;
		shot.speed = 10;
		shot.target = target.transform;
		shot.activated = true;
		Frames(10);
		Assert.Equal(100, target.hpCurrent);
		Frames(20);
		Assert.Equal(90, target.hpCurrent);
		Assert.False(shot.activated);
	}
}
