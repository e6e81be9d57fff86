using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Eff = NetAttributesController.EffectManagement;
using Buff = NetAttributesController.BuffType;
using Target = NetSkillEffect.typeTarget;

public class Issue14ItemTests : World
{
	// Built inactive and woken once set, as a prefab's Inspector values precede Awake.
	static GameObject Make(string name, string layer, Vector3 pos, Action<GameObject> set)
	{
		var go = new GameObject(name) { layer = LayerMask.NameToLayer(layer) };
		go.SetActive(false);
		go.transform.position = pos;
		go.AddComponent<SphereCollider>();
		set(go);
		go.SetActive(true);
		return go;
	}

	static NetAttributesController Unit(string layer, Vector3 pos) => Make("Hero", layer, pos, go => {
		go.tag = "Hero";
		go.AddComponent<uLinkNetworkView>();
		var a = go.AddComponent<NetAttributesController>();
		a.NetHealthManager = go.AddComponent<NetHealthManager>();
		a.NetHealthManager.healthBar = go.AddComponent<UIProgressBar>();
		a.NetHealthManager.barRenderer = new Renderer[0];
		a.behavior = go.AddComponent<PlayMakerFSM>();
		a.soundEffect = go.AddComponent<AudioSource>();
		a.heroStats = go.AddComponent<HeroStats>();
		a.heroStats.hpMax = a.hpMax = 100; a.xpNextLevel = 100; a.myStringLayer = layer; a.movement = 5;
		a.cooldownSkills = a.cooldownToCast = new float[6]; a.cooldownBar = new UIProgressBar[6];
		a.cooldownItems = new float[3]; a.cooldownToUseItem = new float[3];
		a.spawnPoint = go.transform; a.heroRenderer = new List<Renderer>();
		go.AddComponent<NetSkillController>().cancelIcon = new List<GameObject>();
	}).GetComponent<NetAttributesController>();

	// An item prefab: its skill, area, one effect and the item script with its Inspector fields.
	static GameObject ItemPrefab(Type script, Action<NetSkillEffect> effect, Action<MonoBehaviour> set = null) => Make(script.Name, "Ignore Raycast", Vector3.zero, go => {
		go.GetComponent<SphereCollider>().isTrigger = true;
		go.GetComponent<SphereCollider>().radius = 3;
		go.AddComponent<uLinkNetworkView>();
		go.AddComponent<PlayMakerFSM>();
		go.AddComponent<NetSkillPosition>();
		go.AddComponent<NetSkillTargets>();
		var s = go.AddComponent<NetSkill>();
		s.isItem = true; s.itemMaxLevel = 2; s.itemQuantity = 2; s.itemGold = 30; s.sName = script.Name;
		go.AddComponent<Item>().cooldown = 1;
		var fx = new GameObject("Effects");
		fx.transform.parent = go.transform;
		var e = fx.AddComponent<NetSkillEffect>();
		e.affectHeroes = true;
		e.effectHealthValue = new[] { 30f }; e.effectBuffValue = new[] { 10f }; e.effectHealthValueIncreasePerApplication = new[] { 0f };
		e.effectDuration = new[] { 0.5f }; e.applicationTimes = new[] { 1 }; e.applicationIntervals = new[] { 0.1f };
		e.buffType = Buff.DamageBuff; e.effectManagement = Eff.Duration;
		effect(e);
		var mb = (MonoBehaviour)go.AddComponent(script);
		foreach (var f in script.GetFields())
		{
			var part = new GameObject(f.Name);
			part.transform.parent = go.transform;
			var r = part.AddComponent<MeshRenderer>();
			part.AddComponent<Animation>();
			if (f.FieldType == typeof(Transform)) f.SetValue(mb, part.transform);
			else if (f.FieldType == typeof(Renderer)) f.SetValue(mb, r);
			else if (f.FieldType == typeof(Renderer[])) f.SetValue(mb, new Renderer[] { r });
			else if (f.FieldType == typeof(ParticleEmitter[])) f.SetValue(mb, new ParticleEmitter[0]);
			else if (f.FieldType == typeof(float)) f.SetValue(mb, 0.2f);
			else if (f.FieldType == typeof(string)) f.SetValue(mb, "Grow");
			else if (f.FieldType == typeof(LayerMask)) f.SetValue(mb, (LayerMask)(1 << LayerMask.NameToLayer("RedSide")));
		}
		set?.Invoke(mb);
	});

	static NetSkillController Equip(NetAttributesController hero, GameObject item)
	{
		var c = hero.GetComponent<NetSkillController>();
		item.transform.parent = hero.transform;
		c.SetItemSlot(0, item);
		c.itemLevels[0] = 1; c.itemQuantity[0] = 1;
		return c;
	}

	static Action<NetSkillEffect> Heal(Target t, Eff m = Eff.Duration) => e => { e.targetType = t; e.effectManagement = m; };

	public static IEnumerable<object[]> Items() => new[] {
		// script, effect, Inspector extras, frames after use, check on (hero, ally, enemy)
		new object[] { typeof(ItemHealth), Heal(Target.AllyTeam), null, 15, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => { Assert.Equal(80, a.hpCurrent); Assert.Equal(100, e.hpCurrent); }) },
		new object[] { typeof(ItemHealthOverTime), Heal(Target.AllyTeam), null, 40, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => Assert.Equal(100, a.hpCurrent)) },
		new object[] { typeof(ItemHealthAndBuff), Heal(Target.AllyTeam), null, 20, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => { Assert.Equal(80, a.hpCurrent); Assert.Equal(10, a.damageBuff); }) },
		new object[] { typeof(ItemHeroBuff), Heal(Target.CasterOnly), null, 8, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => { Assert.Equal(10, h.damageBuff); Assert.Equal(0, a.damageBuff); }) },
		new object[] { typeof(ItemAreaBuff), Heal(Target.AllyTeam, Eff.Aura), null, 15, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => { Assert.Equal(10, a.damageBuff); a.transform.position = new Vector3(0, 0, 9); Frames(3); Assert.Equal(0, a.damageBuff); Assert.Equal(10, h.damageBuff); Frames(20); Assert.Equal(0, h.damageBuff); }) },
		new object[] { typeof(ItemAreaHealthOverTime), Heal(Target.AllyTeam), null, 40, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => Assert.Equal(100, a.hpCurrent)) },
		new object[] { typeof(ItemAreaBuffAndHealthOverTime), Heal(Target.AllyTeam), null, 40, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => { Assert.Equal(100, a.hpCurrent); Assert.Equal(0, e.damageBuff); }) },
		new object[] { typeof(ItemBlackHole), (Action<NetSkillEffect>)(e => e.effectHealthValue = new[] { -10f }), (Action<MonoBehaviour>)(m => ((ItemBlackHole)m).timesToApplyEffect = 3), 25, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => { Assert.Equal(Vector3.zero, e.transform.position); Assert.Equal(70, e.hpCurrent); Assert.Equal(50, a.hpCurrent); }) },
		new object[] { typeof(ItemConcussionBomb), (Action<NetSkillEffect>)(e => e.effectHealthValue = new[] { -10f }), null, 2, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => { Assert.Equal(new Vector3(3, 0, 0), e.transform.position); Assert.Equal(90, e.hpCurrent); }) },
		new object[] { typeof(ItemConcussionBombHeroBuff), (Action<NetSkillEffect>)(e => { e.effectHealthValue = new[] { -10f }; e.targetType = Target.CasterOnly; }), null, 2, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => { Assert.Equal(90, e.hpCurrent); PassiveSwitches(h); }) },
		new object[] { typeof(ItemEarthquake), (Action<NetSkillEffect>)(e => e.effectHealthValue = new[] { -10f }), (Action<MonoBehaviour>)(m => { ((ItemEarthquake)m).effectTimes = 3; ((ItemEarthquake)m).affectUnits = true; }), 5, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => { Assert.Equal(90, e.hpCurrent); Frames(30); Assert.Equal(70, e.hpCurrent); }) },
		new object[] { typeof(ItemEntangle), (Action<NetSkillEffect>)(e => { e.buffType = Buff.MovementBuff; e.effectBuffValue = new[] { -5f }; e.applicationTimes = new[] { 1 }; }), null, 8, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => { Assert.Equal(-5, e.movementBuff); Assert.Equal(0, a.movementBuff); Assert.Equal(1, e.transform.childCount); Frames(30); Assert.Equal(0, e.movementBuff); Assert.Equal(0, e.transform.childCount); }) },
		new object[] { typeof(ItemHeroBuffPassive), Heal(Target.CasterOnly, Eff.Permanent), null, 0, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => PassiveSwitches(h)) },
		new object[] { typeof(ItemHealthOverTimeHeroBuffPassive), (Action<NetSkillEffect>)(e => { e.targetType = Target.CasterOnly; e.effectHealthValue = new[] { -10f }; }), null, 0, (Action<NetAttributesController, NetAttributesController, NetAttributesController>)((h, a, e) => { h.gameObject.GetComponent<NetSkillController>().items[0].SendMessage("ActivatePassive", 0); Frames(30); Assert.Equal(60, h.hpCurrent); }) },
	};

	static void PassiveSwitches(NetAttributesController hero)
	{
		GameObject item = hero.GetComponent<NetSkillController>().items[0];
		item.SendMessage("ActivatePassive", 0);
		Frames(8);
		Assert.Equal(10, hero.damageBuff);
		item.SendMessage("DeactivatePassive", 0);
		Frames(2);
		Assert.Equal(0, hero.damageBuff);
	}

	[Theory, MemberData(nameof(Items))]
	public void ItemDoesItsEffectAndResets(Type script, Action<NetSkillEffect> effect, Action<MonoBehaviour> set, int frames, Action<NetAttributesController, NetAttributesController, NetAttributesController> check)
	{
		NetAttributesController hero = Unit("BlueSide", Vector3.zero), ally = Unit("BlueSide", new Vector3(0, 0, 2)), enemy = Unit("RedSide", new Vector3(2, 0, 0));
		NetSkillController c = Equip(hero, ItemPrefab(script, effect, set));
		Frames(2);
		ally.hpCurrent = 50;
		if (!script.Name.EndsWith("Passive")) c.UseItem(0);
		Frames(frames);
		check(hero, ally, enemy);
	}
}
