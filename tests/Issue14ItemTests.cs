/*
 * Exercises the item scripts in play. A theory runs each row of Items through one scene holding a
 * hero, an ally and an enemy, and two facts cover the offline item bar and the pre-match shop.
 * Make is the shared builder: it assembles an inactive GameObject, lets a callback configure it,
 * adds the listed components, fills their empty fields and only then activates it, so start-up
 * code sees the configured values. Hero and ItemPrefab build on Make, and Row packs each case in
 * the argument order the theory declares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Target = NetSkillEffect.typeTarget;
using Unit = NetAttributesController;
using Check = System.Action<NetAttributesController, NetAttributesController, NetAttributesController>;

public class Issue14ItemTests : World
{
	// Built inactive and woken once set, as a prefab's Inspector values precede Awake; the parts'
	// unset Transform/Renderer/text fields get a child of their own, as the prefab holds them.
	internal static GameObject Make(string name, string layer, Action<GameObject> set, params Type[] parts)
	{
		var go = new GameObject(name) { layer = LayerMask.NameToLayer(layer) };
		// Kept inactive so the Awake and OnEnable of the parts added below wait until
		// SetActive(true), after set has run and the fields are filled.
		go.SetActive(false);
		go.AddComponent<SphereCollider>();
		set(go);
		// Each listed type is added in turn, and every public field it still leaves null gets a
		// child object of its own, named after the field.
		foreach (Component c in parts.Select(go.AddComponent))
			foreach (var f in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
			{
				// The child carries a MeshRenderer, an Animation and a GUIText, so whichever of
				// these the part reaches through that field's object is present.
				var p = new GameObject(f.Name);
				p.transform.parent = go.transform;
				var r = p.AddComponent<MeshRenderer>();
				p.AddComponent<Animation>();
				p.AddComponent<GUIText>();
				Type t = f.FieldType;
				// Only fields of type Renderer, Renderer[], ParticleEmitter[], string,
				// GUIButtonState and Transform get a value. A Renderer[] holds the child's
				// renderer as its single element, emitters get an empty array and strings get
				// "Grow"; any other type is set back to null.
				f.SetValue(c, t == typeof(Renderer) ? r : t == typeof(Renderer[]) ? new Renderer[] { r } : t == typeof(ParticleEmitter[]) ? new ParticleEmitter[0]
					: t == typeof(string) ? "Grow" : t == typeof(GUIButtonState) ? p.AddComponent<GUIButtonState>() : t == typeof(Transform) ? p.transform : null);
			}
		// Waking here runs every part's Awake and OnEnable with the values now in place.
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// Builds a networked hero at (x, 0, z) on the given side layer, with 100 hit points and the
	/// arrays the controller indexes: six skill slots and three item slots.
	/// </summary>
	static Unit Hero(string layer, float x = 0, float z = 0)
	{
		return Make("Hero", layer, g => {
			g.tag = "Hero";
			g.transform.position = new Vector3(x, 0, z);
			g.AddComponent<uLinkNetworkView>();
			var a = g.AddComponent<Unit>();
			(a.NetHealthManager = g.AddComponent<NetHealthManager>()).healthBar = g.AddComponent<UIProgressBar>();
			a.NetHealthManager.barRenderer = new Renderer[0];
			a.behavior = g.AddComponent<PlayMakerFSM>();
			a.soundEffect = g.AddComponent<AudioSource>();
			// One chained assignment gives xpNextLevel, heroStats.hpMax and hpMax the same value,
			// 100.
			a.xpNextLevel = (a.heroStats = g.AddComponent<HeroStats>()).hpMax = a.hpMax = 100; a.myStringLayer = layer;
			// cooldownSkills and cooldownToCast are one shared six-element array, so a write
			// through either shows in both.
			a.cooldownSkills = a.cooldownToCast = new float[6]; a.cooldownBar = new UIProgressBar[6];
			a.cooldownItems = new float[3]; a.cooldownToUseItem = new float[3]; a.heroRenderer = new List<Renderer>();
			g.AddComponent<NetSkillController>().cancelIcon = new List<GameObject>();
		}).GetComponent<Unit>();
	}

	// An item prefab: its skill and area (radius 3), one effect and the item script.
	internal static GameObject ItemPrefab(Type script, Action<NetSkillEffect> effect, Action<MonoBehaviour> set = null)
	{
		GameObject go = Make(script.Name, "Ignore Raycast", g => {
			var area = g.GetComponent<SphereCollider>();
			area.isTrigger = true;
			area.radius = 3;
			foreach (Type t in new[] { typeof(uLinkNetworkView), typeof(PlayMakerFSM), typeof(NetSkillPosition), typeof(NetSkillTargets) }) g.AddComponent(t);
			var s = g.AddComponent<NetSkill>();
			// Level cap and stock are both 2. The effect arrays below hold two values, and the
			// passive buff row expects 10 at the first level and 15 after a second CreateItem.
			s.itemMaxLevel = s.itemQuantity = 2; s.itemGold = 30; s.sName = script.Name; s.isItem = true;
			g.AddComponent<Item>().cooldown = 1;
			var e = new GameObject("Effects").AddComponent<NetSkillEffect>();
			e.transform.parent = g.transform;
			e.affectHeroes = true;
			// Default effect: -10 health and a damage buff of 10, then 15. The row's callback, run
			// next, may replace any of it.
			e.effectHealthValue = new[] { -10f, -10f }; e.effectBuffValue = new[] { 10f, 15f }; e.effectHealthValueIncreasePerApplication = new[] { 0f };
			e.effectDuration = new[] { 0.5f, 0.5f }; e.applicationTimes = new[] { 1, 1 }; e.applicationIntervals = new[] { 0.1f, 0.1f };
			e.buffType = Unit.BuffType.DamageBuff; e.effectManagement = Unit.EffectManagement.Duration;
			effect(e);
		}, script);
		// Make has already woken the item here. Every public float on its script is set to 0.2,
		// and every LayerMask to the RedSide layer alone: for a layer index n, the mask is 1 << n.
		var mb = (MonoBehaviour)go.GetComponent(script);
		foreach (var f in script.GetFields())
			if (f.FieldType == typeof(float)) f.SetValue(mb, 0.2f);
			else if (f.FieldType == typeof(LayerMask)) f.SetValue(mb, (LayerMask)(1 << LayerMask.NameToLayer("RedSide")));
		// The row's own setter runs last, so it overrides those defaults, as the black-hole and
		// earthquake rows do.
		set?.Invoke(mb);
		return go;
	}

	/// <summary>
	/// Wraps a case in the theory's parameter order (script, effect, set, frames, check). The
	/// effect callback sets targetType before the row's own tweak runs, so a tweak can still change
	/// it.
	/// </summary>
	static object[] Row(Type t, Target target, int frames, Check check, Action<NetSkillEffect> e = null, Action<MonoBehaviour> set = null) =>
		new object[] { t, (Action<NetSkillEffect>)(x => { x.targetType = target; e?.Invoke(x); }), set, frames, check };

	/// <summary>
	/// 30 per level in place of the default -10, so an ally at 50 hit points is expected at 80
	/// after one application.
	/// </summary>
	internal static Action<NetSkillEffect> Heal = e => e.effectHealthValue = new[] { 30f, 30f };
	static Action<MonoBehaviour> Passive = m => m.GetComponent<NetSkill>().isPassive = true;

	/// <summary>
	/// The expected numbers follow from the defaults in ItemPrefab. An enemy hit once by -10 falls
	/// from 100 to 90, three black-hole applications give 70, and the earthquake is first expected
	/// at 90 and, 30 frames later, at 70.
	/// </summary>
	public static IEnumerable<object[]> Items() => new[] {
		Row(typeof(ItemHealth), Target.AllyTeam, 15, (h, a, e) => { Assert.Equal(80, a.hpCurrent); Assert.Equal(100, e.hpCurrent); }, Heal),
		Row(typeof(ItemHealthOverTime), Target.AllyTeam, 40, (h, a, e) => Assert.Equal(100, a.hpCurrent), Heal),
		Row(typeof(ItemHealthAndBuff), Target.AllyTeam, 20, (h, a, e) => { Assert.Equal(80, a.hpCurrent); Assert.Equal(10, a.damageBuff); }, Heal),
		Row(typeof(ItemHeroBuff), Target.CasterOnly, 8, (h, a, e) => { Assert.Equal(10, h.damageBuff); Assert.Equal(0, a.damageBuff); }),
		Row(typeof(ItemAreaBuff), Target.AllyTeam, 15, (h, a, e) => {
			Assert.Equal(10, a.damageBuff);
			// At z = 9 the ally is outside the radius-3 area. Its aura buff is expected to drop
			// within three frames, while the hero keeps its own buff for a while longer.
			a.transform.position = new Vector3(0, 0, 9);
			Frames(3);
			Assert.Equal(0, a.damageBuff);
			Assert.Equal(10, h.damageBuff);
			Frames(20);
			Assert.Equal(0, h.damageBuff);
		}, e => e.effectManagement = Unit.EffectManagement.Aura),
		Row(typeof(ItemAreaHealthOverTime), Target.AllyTeam, 40, (h, a, e) => Assert.Equal(100, a.hpCurrent), Heal),
		Row(typeof(ItemAreaBuffAndHealthOverTime), Target.AllyTeam, 40, (h, a, e) => { Assert.Equal(100, a.hpCurrent); Assert.Equal(0, a.damageBuff); }, Heal),
		Row(typeof(ItemBlackHole), Target.EnemyTeam, 25, (h, a, e) => { Assert.Equal(Vector3.zero, e.transform.position); Assert.Equal(70, e.hpCurrent); }, null, m => ((ItemBlackHole)m).timesToApplyEffect = 3),
		Row(typeof(ItemConcussionBomb), Target.EnemyTeam, 2, (h, a, e) => { Assert.Equal(new Vector3(3, 0, 0), e.transform.position); Assert.Equal(90, e.hpCurrent); }),
		Row(typeof(ItemConcussionBombHeroBuff), Target.CasterOnly, 8, (h, a, e) => { Assert.Equal(90, e.hpCurrent); Assert.Equal(10, h.damageBuff); }, null, Passive),
		Row(typeof(ItemEarthquake), Target.EnemyTeam, 5, (h, a, e) => { Assert.Equal(90, e.hpCurrent); Frames(30); Assert.Equal(70, e.hpCurrent); }, null, m => { ((ItemEarthquake)m).effectTimes = 3; ((ItemEarthquake)m).affectUnits = true; }),
		Row(typeof(ItemEntangle), Target.EnemyTeam, 8, (h, a, e) => {
			// Entangle is expected to slow by -5 and hang one child object on the enemy, then
			// remove both once its time is up.
			Assert.Equal(-5, e.movementBuff);
			Assert.Equal(1, e.transform.childCount);
			Frames(30);
			Assert.Equal(0, e.movementBuff);
			Assert.Equal(0, e.transform.childCount);
		}, e => { e.buffType = Unit.BuffType.MovementBuff; e.effectBuffValue = new[] { -5f }; }),
		Row(typeof(ItemHeroBuffPassive), Target.CasterOnly, 8, (h, a, e) => {
			Assert.Equal(10, h.damageBuff);
			// A second CreateItem for slot 0 raises the passive item a level, so the buff reads
			// 15, the second effectBuffValue.
			h.GetComponent<NetSkillController>().CreateItem(0, 0);
			Frames(8);
			Assert.Equal(15, h.damageBuff);
		}, null, Passive),
		Row(typeof(ItemHealthOverTimeHeroBuffPassive), Target.CasterOnly, 30, (h, a, e) => Assert.Equal(60, h.hpCurrent), null, Passive),
	};

	[Theory, MemberData(nameof(Items))]
	public void ItemDoesItsEffectAndResets(Type script, Action<NetSkillEffect> effect, Action<MonoBehaviour> set, int frames, Check check)
	{
		// Hero at the origin, ally at z = 2 on the same side, and enemy at x = 2 on RedSide.
		Unit hero = Hero("BlueSide"), ally = Hero("BlueSide", 0, 2), enemy = Hero("RedSide", 2);
		var c = hero.GetComponent<NetSkillController>();
		// The store's inGameStoreItems holds only this row's prefab, which CreateItem(0, 0) then
		// creates for the hero.
		Make("Store", "Default", g => { }, typeof(MultiPlayerStoreManager)).GetComponent<MultiPlayerStoreManager>().inGameStoreItems = new List<GameObject> { ItemPrefab(script, effect, set) };
		c.CreateItem(0, 0);
		// After the item has been created, the ally must still carry no buff before the item is
		// used.
		Frames(8);
		Assert.Equal(0, ally.damageBuff);
		// The ally is hurt to 50 so that heals show: a single +30 gives 80, and the heal-over-time
		// rows expect it back at 100.
		ally.hpCurrent = 50;
		c.UseItem(0);
		Frames(frames);
		check(hero, ally, enemy);
	}

	[Fact]
	public void ItemBarStartsWithTheMatchKeepsCooldownsQuantityGoldHealsAndGreysWhileTheTeamIsDead()
	{
		new GameObject().AddComponent<GameplaySettings>();
		new GameObject().AddComponent<InputManager>();
		foreach (string n in new[] { "HPBar", "XPBar" }) new GameObject(n).AddComponent<UIProgressBar>();
		foreach (string n in new[] { "LevelLabel", "XPLabel", "HPLabel" }) new GameObject(n).AddComponent<GUIText>();
		var stats = new GameObject().AddComponent<AIStats>();
		// Two offline blue heroes with 10 maximum hit points, each spawning where it stands; only
		// the first is the player.
		stats.blueHeros = new[] { 0, 1 }.Select(i => Make("Hero", "BlueSide", go => {
			var a = go.AddComponent<AttributesController>();
			(a.healthManager = go.AddComponent<HealthManager>()).healthBar = go.AddComponent<UIProgressBar>();
			a.healthManager.barRenderer = new Renderer[0];
			a.behavior = go.AddComponent<PlayMakerFSM>();
			a.soundEffect = go.AddComponent<AudioSource>();
			a.myStringLayer = "BlueSide"; go.tag = "Hero"; (a.heroStats = go.AddComponent<HeroStats>()).hpMax = 10; a.spawnPoint = go.transform; a.isPlayer = i == 0;
			a.cooldownSkills = a.cooldownToCast = new float[0]; a.cooldownBar = new UIProgressBar[0]; a.heroRenderer = new List<Renderer>();
			go.AddComponent<SkillController>().skills = new Skill[0];
			a.normalAttack = a.cSpell = a.tSpell = go.AddComponent<Skill>();
		}, typeof(HUDTexture), typeof(AvatarSetup)).GetComponent<AttributesController>()).ToArray();
		AttributesController hero = stats.blueHeros[0];
		var team = new GameObject().AddComponent<TeamManager>();
		team.teamLayer = "BlueSide";
		new GameObject().AddComponent<GameManager>().TEAMLIST = new[] { team.gameObject };
		// The item sits under the player's hero with a +5 health effect, a gold value of 10 and a
		// 1 s cooldown.
		var item = Make("Bomb", "Default", go => {
			go.transform.parent = hero.transform;
			var e = new GameObject("Effects");
			e.transform.parent = go.transform;
			var fx = e.AddComponent<NetSkillEffect>();
			fx.affectHeroes = true;
			fx.effectHealthValue = new[] { 5f };
		}, typeof(Skill), typeof(Item), typeof(ItemHealth));
		item.GetComponent<Skill>().gold = 10;
		item.GetComponent<Item>().cooldown = 1;
		// The material's mainTextureOffset.x tracks the icon: 0 for the normal rect, 1 for the
		// grey rect set below.
		var icon = new GameObject("ItemSlot0").AddComponent<MeshRenderer>().material;
		new GameObject("ItemCooldownBar0").AddComponent<UIProgressBar>();
		var bar = new GameObject().AddComponent<ItemManager>();
		bar.lstItens = new List<GameObject> { item };
		bar.itemQuantity = new List<int> { 2 };
		bar.normalIcons = new List<Rect> { new Rect(0, 0, 1, 1) };
		bar.grayIcons = new List<Rect> { new Rect(1, 0, 1, 1) };
		bar.quantityBackground = bar.levelBackground = new List<Transform>();
		Frames(1);
		Action use = () => hero.mySkillManager.UseItem(0);

		// Before the hero has any gold, the use leaves the stock at 2.
		hero.hpCurrent = 4;
		use();
		Assert.Equal(2, bar.itemQuantity[0]);
		hero.gold = 10;
		// Two uses in a row. The first spends one, and the second falls inside the 1 s cooldown
		// and changes nothing, leaving 1.
		use();
		use();
		Assert.Equal(1, bar.itemQuantity[0]);
		Frames(1);
		// Grey while cooling down, and 4 + 5 = 9 hit points once the heal lands.
		Assert.Equal(1, icon.mainTextureOffset.x);
		Assert.Equal(9, hero.hpCurrent);
		// 50 frames of 0.02 s cover the 1 s cooldown, so the icon is back to normal.
		Frames(50);
		Assert.Equal(0, icon.mainTextureOffset.x);
		use();
		Frames(60);
		use();
		// The stock reaches 0 and the icon stays grey.
		Assert.Equal(0, bar.itemQuantity[0]);
		Assert.Equal(1, icon.mainTextureOffset.x);

		// Stock back to one, then every blue hero is killed. With the whole team dead the use is
		// refused, and the icon stays grey until that clears, here within 500 frames.
		bar.itemQuantity[0] = 1;
		foreach (var unit in stats.blueHeros) unit.SetCurrentHealth(-99, true, true);
		Frames(1);
		use();
		Assert.Equal(1, bar.itemQuantity[0]);
		Assert.Equal(1, icon.mainTextureOffset.x);
		Frames(500);
		Assert.Equal(0, icon.mainTextureOffset.x);
		// A hero another peer owns can't use this player's items; the player's own hero still can.
		stats.blueHeros[1].gameObject.AddComponent<uLinkNetworkView>();
		bar.UseItem(0, stats.blueHeros[1].gameObject);
		Assert.Equal(1, bar.itemQuantity[0]);
		use();
		Assert.Equal(0, bar.itemQuantity[0]);
	}

	[Fact]
	public void ShopListsItsItemsBuysWithGoldOrCrystalsAndPackNeedsAPaidStore()
	{
		// Static purses of 40 gold and 5 crystals. Bomb costs 30 gold for a stack of 2, Gem costs
		// 5 crystals for 1, and both PlayerPrefs counts start at 0.
		ItemInformation.gold = 40;
		ItemInformation.crystals = 5;
		var bomb = new GameObject("Bomb").AddComponent<NetSkill>();
		var gem = new GameObject("Gem").AddComponent<NetSkill>();
		bomb.itemGold = 30; bomb.itemQuantity = 2; gem.itemCrystal = 5; gem.itemQuantity = 1;
		PlayerPrefs.SetInt("Bomb", 0);
		PlayerPrefs.SetInt("Gem", 0);
		new GameObject().AddComponent<SetUpMatch>().items = new[] { bomb.gameObject, gem.gameObject };
		new GameObject().AddComponent<Etcetera>();
		// Three entries (one left empty) and a pack with one entry of its own, as the set-up screen holds them.
		var shop = new[] { 0, 1, 2 }.Select(i => Make("Shop", "Default", g => { }, typeof(ItemTemplate)).GetComponent<ItemTemplate>()).ToArray();
		var pack = Make("Pack", "Default", g => Make("InPack", "Default", x => { }, typeof(ItemTemplate)).transform.parent = g.transform, typeof(ItemPackage)).GetComponent<ItemPackage>();
		pack.itemsInPack = new Skill[] { bomb };
		pack.packQuantity = new[] { 5 };
		Frames(1);
		// Each entry's button label shows its price: Bomb 30, Gem 5, and the pack's Bomb entry 30.
		Assert.Equal(new[] { "30", "5", "30" }, new[] { shop[0], shop[1], pack.GetComponentInChildren<ItemTemplate>() }.Select(t => t.buttonState.guiText.text));
		// 40 - 30 leaves 10 gold, and the entry shows the 2 bought.
		shop[0].buttonState.Press();
		Assert.Equal(10, ItemInformation.gold);
		Assert.Equal("2", shop[0].quantityBackground.guiText.text);
		// 10 gold can't cover 30, so the second Bomb press changes nothing. The Gem press spends
		// all 5 crystals, giving (10, 0, 2, 1).
		shop[0].buttonState.Press();
		shop[1].buttonState.Press();
		Assert.Equal((10, 0, 2, 1), (ItemInformation.gold, ItemInformation.crystals, PlayerPrefs.GetInt("Bomb"), PlayerPrefs.GetInt("Gem")));
		// The pack leaves Bomb's count at 2, as a pack needs a paid store.
		pack.BuyPackage();
		Assert.Equal(2, PlayerPrefs.GetInt("Bomb"));
	}
}
