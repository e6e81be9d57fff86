using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Eff = NetAttributesController.EffectManagement;
using Target = NetSkillEffect.typeTarget;
using Unit = NetAttributesController;
using Check = System.Action<NetAttributesController, NetAttributesController, NetAttributesController>;

/// <summary>Stands for a passive item script on the hero.</summary>
public class PassiveProbe : MonoBehaviour, IPassiveItem
{
	public Item.Outtell state = Item.Outtell.disable;
	public void ChangeItemState(int index, Item.Outtell s) { state = s; }
}

public class Issue14ItemTests : World
{
	// Built inactive and woken once set, as a prefab's Inspector values precede Awake. Public
	// Transform/Renderer fields get a part of their own, as the prefab would hold.
	static GameObject Make(string name, string layer, Vector3 pos, Action<GameObject> set, params Type[] parts)
	{
		var go = new GameObject(name) { layer = LayerMask.NameToLayer(layer) };
		go.SetActive(false);
		go.transform.position = pos;
		go.AddComponent<SphereCollider>();
		set(go);
		foreach (Component c in parts.Select(go.AddComponent))
			foreach (var f in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
			{
				var part = new GameObject(f.Name);
				part.transform.parent = go.transform;
				var r = part.AddComponent<MeshRenderer>();
				part.AddComponent<Animation>();
				part.AddComponent<GUIText>();
				f.SetValue(c, f.FieldType == typeof(Renderer) ? r : f.FieldType == typeof(Renderer[]) ? new Renderer[] { r } : f.FieldType == typeof(ParticleEmitter[]) ? new ParticleEmitter[0]
					: f.FieldType == typeof(string) ? "Grow" : f.FieldType == typeof(GUIButtonState) ? part.AddComponent<GUIButtonState>() : f.FieldType == typeof(Transform) ? part.transform : null);
			}
		go.SetActive(true);
		return go;
	}

	static Unit Hero(string layer, Vector3 pos) => Make("Hero", layer, pos, go => {
		go.tag = "Hero";
		go.AddComponent<uLinkNetworkView>();
		var a = go.AddComponent<Unit>();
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
	}).GetComponent<Unit>();

	// An item prefab: its skill, area, one effect and the item script.
	static GameObject ItemPrefab(Type script, Action<NetSkillEffect> effect, Action<MonoBehaviour> set = null)
	{
		GameObject go = Make(script.Name, "Ignore Raycast", Vector3.zero, g => {
			g.GetComponent<SphereCollider>().isTrigger = true;
			g.GetComponent<SphereCollider>().radius = 3;
			g.AddComponent<uLinkNetworkView>();
			g.AddComponent<PlayMakerFSM>();
			g.AddComponent<NetSkillPosition>();
			g.AddComponent<NetSkillTargets>();
			var s = g.AddComponent<NetSkill>();
			s.isItem = true; s.itemMaxLevel = 2; s.itemQuantity = 2; s.itemGold = 30; s.sName = script.Name;
			g.AddComponent<Item>().cooldown = 1;
			var e = new GameObject("Effects").AddComponent<NetSkillEffect>();
			e.transform.parent = g.transform;
			e.affectHeroes = true;
			e.effectHealthValue = new[] { -10f }; e.effectBuffValue = new[] { 10f }; e.effectHealthValueIncreasePerApplication = new[] { 0f };
			e.effectDuration = new[] { 0.5f }; e.applicationTimes = new[] { 1 }; e.applicationIntervals = new[] { 0.1f };
			e.buffType = NetAttributesController.BuffType.DamageBuff; e.effectManagement = Eff.Duration;
			effect(e);
		}, script);
		var mb = (MonoBehaviour)go.GetComponent(script);
		foreach (var f in script.GetFields().Where(f => f.FieldType == typeof(float))) f.SetValue(mb, 0.2f);
		foreach (var f in script.GetFields().Where(f => f.FieldType == typeof(LayerMask))) f.SetValue(mb, (LayerMask)(1 << LayerMask.NameToLayer("RedSide")));
		set?.Invoke(mb);
		return go;
	}

	static object[] Row(Type t, Target target, int frames, Check check, Action<NetSkillEffect> e = null, Action<MonoBehaviour> set = null) =>
		new object[] { t, (Action<NetSkillEffect>)(x => { x.targetType = target; e?.Invoke(x); }), set, frames, check };

	static Action<NetSkillEffect> Heal = e => e.effectHealthValue = new[] { 30f };

	public static IEnumerable<object[]> Items() => new[] {
		Row(typeof(ItemHealth), Target.AllyTeam, 15, (h, a, e) => { Assert.Equal(80, a.hpCurrent); Assert.Equal(100, e.hpCurrent); }, Heal),
		Row(typeof(ItemHealthOverTime), Target.AllyTeam, 40, (h, a, e) => Assert.Equal(100, a.hpCurrent), Heal),
		Row(typeof(ItemHealthAndBuff), Target.AllyTeam, 20, (h, a, e) => { Assert.Equal(80, a.hpCurrent); Assert.Equal(10, a.damageBuff); }, Heal),
		Row(typeof(ItemHeroBuff), Target.CasterOnly, 8, (h, a, e) => { Assert.Equal(10, h.damageBuff); Assert.Equal(0, a.damageBuff); }),
		Row(typeof(ItemAreaBuff), Target.AllyTeam, 15, (h, a, e) => {
			Assert.Equal(10, a.damageBuff);
			a.transform.position = new Vector3(0, 0, 9);
			Frames(3);
			Assert.Equal(0, a.damageBuff);
			Assert.Equal(10, h.damageBuff);
			Frames(20);
			Assert.Equal(0, h.damageBuff);
		}, e => e.effectManagement = Eff.Aura),
		Row(typeof(ItemAreaHealthOverTime), Target.AllyTeam, 40, (h, a, e) => Assert.Equal(100, a.hpCurrent), Heal),
		Row(typeof(ItemAreaBuffAndHealthOverTime), Target.AllyTeam, 40, (h, a, e) => { Assert.Equal(100, a.hpCurrent); Assert.Equal(0, e.damageBuff); }, Heal),
		Row(typeof(ItemBlackHole), Target.EnemyTeam, 25, (h, a, e) => { Assert.Equal(Vector3.zero, e.transform.position); Assert.Equal(70, e.hpCurrent); Assert.Equal(50, a.hpCurrent); }, null, m => ((ItemBlackHole)m).timesToApplyEffect = 3),
		Row(typeof(ItemConcussionBomb), Target.EnemyTeam, 2, (h, a, e) => { Assert.Equal(new Vector3(3, 0, 0), e.transform.position); Assert.Equal(90, e.hpCurrent); }),
		Row(typeof(ItemConcussionBombHeroBuff), Target.CasterOnly, 2, (h, a, e) => { Assert.Equal(90, e.hpCurrent); PassiveSwitches(h); }),
		Row(typeof(ItemEarthquake), Target.EnemyTeam, 5, (h, a, e) => { Assert.Equal(90, e.hpCurrent); Frames(30); Assert.Equal(70, e.hpCurrent); }, null, m => { ((ItemEarthquake)m).effectTimes = 3; ((ItemEarthquake)m).affectUnits = true; }),
		Row(typeof(ItemEntangle), Target.EnemyTeam, 8, (h, a, e) => {
			Assert.Equal(-5, e.movementBuff);
			Assert.Equal(1, e.transform.childCount);
			Frames(30);
			Assert.Equal(0, e.movementBuff);
			Assert.Equal(0, e.transform.childCount);
		}, e => { e.buffType = NetAttributesController.BuffType.MovementBuff; e.effectBuffValue = new[] { -5f }; }),
		Row(typeof(ItemHeroBuffPassive), Target.CasterOnly, 0, (h, a, e) => PassiveSwitches(h), e => e.effectManagement = Eff.Permanent),
		Row(typeof(ItemHealthOverTimeHeroBuffPassive), Target.CasterOnly, 0, (h, a, e) => {
			h.GetComponent<NetSkillController>().items[0].SendMessage("ActivatePassive", 0);
			Frames(30);
			Assert.Equal(60, h.hpCurrent);
		}),
	};

	static void PassiveSwitches(Unit hero)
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
	public void ItemDoesItsEffectAndResets(Type script, Action<NetSkillEffect> effect, Action<MonoBehaviour> set, int frames, Check check)
	{
		Unit hero = Hero("BlueSide", Vector3.zero), ally = Hero("BlueSide", new Vector3(0, 0, 2)), enemy = Hero("RedSide", new Vector3(2, 0, 0));
		var c = hero.GetComponent<NetSkillController>();
		GameObject item = ItemPrefab(script, effect, set);
		item.transform.parent = hero.transform;
		c.SetItemSlot(0, item);
		c.itemLevels[0] = c.itemQuantity[0] = 1;
		Frames(2);
		ally.hpCurrent = 50;
		c.UseItem(0);
		Frames(frames);
		check(hero, ally, enemy);
	}

	[Fact]
	public void ItemBarKeepsCooldownsQuantityGoldGreysDeadTeamAndPassives()
	{
		new GameObject().AddComponent<GameplaySettings>();
		new GameObject().AddComponent<InputManager>();
		var stats = new GameObject().AddComponent<AIStats>();
		var heroes = new[] { 0, 1 }.Select(i => Make("Hero", "BlueSide", Vector3.zero, go => {
			var a = go.AddComponent<AttributesController>();
			a.healthManager = go.AddComponent<HealthManager>();
			a.healthManager.healthBar = go.AddComponent<UIProgressBar>();
			a.healthManager.barRenderer = new Renderer[0];
			a.behavior = go.AddComponent<PlayMakerFSM>();
			a.soundEffect = go.AddComponent<AudioSource>();
			a.myStringLayer = "BlueSide"; a.characterType = AttributesController.CharacterType.Minion; a.hpMax = 10;
			a.cooldownSkills = a.cooldownToCast = new float[0]; a.cooldownBar = new UIProgressBar[0]; a.heroRenderer = new List<Renderer>();
			go.AddComponent<SkillController>().skills = new Skill[0];
			a.normalAttack = a.cSpell = a.tSpell = go.AddComponent<Skill>();
		}, typeof(HUDTexture), typeof(AvatarSetup), typeof(PassiveProbe)).GetComponent<AttributesController>()).ToArray();
		stats.blueHeros = heroes;
		var team = new GameObject().AddComponent<TeamManager>();
		team.teamLayer = "BlueSide";
		new GameObject().AddComponent<GameManager>().TEAMLIST = new[] { team.gameObject };
		var item = new GameObject("Bomb");
		item.transform.parent = heroes[0].transform;
		item.AddComponent<Skill>().gold = 10;
		item.AddComponent<Item>().cooldown = 1;
		new GameObject("ItemSlot0").AddComponent<MeshRenderer>();
		new GameObject("ItemCooldownBar0").AddComponent<UIProgressBar>();
		var bar = new GameObject().AddComponent<ItemManager>();
		bar.lstItens = new List<GameObject> { item };
		bar.itemQuantity = new List<int> { 2 };
		bar.normalIcons = new List<Rect> { new Rect(0, 0, 0.5f, 1) };
		bar.grayIcons = new List<Rect> { new Rect(0.5f, 0, 0.5f, 1) };
		bar.quantityBackground = bar.levelBackground = new List<Transform>();
		Frames(1);
		heroes[0].isPlayer = true;
		bar.StartMe();
		bar.Initialize();
		Func<float> slot = () => GameObject.Find("ItemSlot0").renderer.material.mainTextureOffset.x;
		Frames(1);

		bar.UseItem(0, heroes[0].gameObject);
		Assert.Equal(2, bar.itemQuantity[0]);
		heroes[0].gold = 10;
		bar.UseItem(0, heroes[0].gameObject);
		bar.UseItem(0, heroes[0].gameObject);
		Assert.Equal(1, bar.itemQuantity[0]);
		Frames(1);
		Assert.Equal(0.5f, slot());
		Frames(50);
		Assert.Equal(0, slot());
		bar.UseItem(0, heroes[0].gameObject);
		Frames(60);
		bar.UseItem(0, heroes[0].gameObject);
		Assert.Equal(0, bar.itemQuantity[0]);
		Assert.Equal(0.5f, slot());

		bar.itemQuantity[0] = 1;
		heroes[0].isPlayer = false;
		foreach (var hero in heroes) { hero.SetCurrentHealth(-99, true, true); bar.CheckDeadHeros(); }
		heroes[0].isPlayer = true;
		Frames(1);
		bar.UseItem(0, heroes[0].gameObject);
		Assert.Equal(0.5f, slot());
		Assert.Equal(1, bar.itemQuantity[0]);

		bar.ActivateAllPassives(0);
		Assert.Equal(Item.Outtell.enable, heroes[0].GetComponent<PassiveProbe>().state);
		bar.DeactivateAllPassives(0);
		Assert.Equal(Item.Outtell.disable, heroes[0].GetComponent<PassiveProbe>().state);
	}


	[Fact]
	public void StoreListsItemsServerSellsForOrbsIntoSlotAndItIsUsed()
	{
		Unit hero = Hero("BlueSide", Vector3.zero), ally = Hero("BlueSide", new Vector3(0, 0, 2));
		var c = hero.GetComponent<NetSkillController>();
		NetInputController.instance = new GameObject().AddComponent<NetInputController>();
		NetInputController.instance.enabled = false;
		NetInputController.instance.hero = hero.gameObject;
		GameObject prefab = ItemPrefab(typeof(ItemHealth), e => { e.targetType = Target.AllyTeam; e.effectHealthValue = new[] { 30f, 30f }; });
		prefab.transform.position = new Vector3(50, 0, 0);
		var template = Make("Template", "Default", Vector3.zero, go => { }, typeof(ItemTemplateInGame_MP), typeof(MultiplayerItemStoreButton));
		var button = template.GetComponent<MultiplayerItemStoreButton>();
		button.template = template.GetComponent<ItemTemplateInGame_MP>();
		button.template.button = button;
		var store = Make("Store", "Default", Vector3.zero, go => {
			var list = new GameObject("List").AddComponent<NetItemInformationInGame>();
			list.itemTemplate = template;
			list.transform.parent = go.transform;
		}, typeof(MultiPlayerStoreManager)).GetComponent<MultiPlayerStoreManager>();
		store.itemSlots = new[] { 0, 1, 2 }.Select(i => new GameObject().AddComponent<GUIText>().transform).ToList();
		store.notEnoughCash = new GameObject().AddComponent<PopUpFrame>();
		store.notEnoughCash.gameObject.SetActive(false);
		store.inGameStoreItems = new List<GameObject> { prefab };
		Frames(2);
		store.StartStore();
		store.OpenStore();
		var item = store.GetComponentInChildren<ItemTemplateInGame_MP>();
		Assert.Equal("ItemHealth", item.sName);
		Assert.Equal(30, item.iPrice);

		hero.currOrbs = 20;
		item.BuyProduct();
		Assert.True(store.notEnoughCash.gameObject.activeSelf);
		Assert.Equal(20, hero.currOrbs);
		hero.currOrbs = 70;
		store.OnSelectItemSlot(1);
		item.BuyProduct();
		item.BuyProduct();
		Assert.Equal(10, hero.currOrbs);
		Assert.Null(c.items[0]);
		Assert.Equal(2, c.itemLevels[1]);
		Assert.Equal("4", store.itemSlots[1].guiText.text);

		Frames(2);
		ally.hpCurrent = 50;
		c.UseItem(1);
		Frames(15);
		Assert.Equal(80, ally.hpCurrent);
		Assert.Equal(3, c.itemQuantity[1]);
		Assert.True(c.itemInGray[1]);
		Frames(50);
		Assert.False(c.itemInGray[1]);
	}

	[Fact]
	public void ShopBuysWithGoldOrCrystalsAndPackNeedsAPaidStore()
	{
		ItemInformation.gold = 100;
		ItemInformation.crystals = 4;
		new GameObject().AddComponent<SetUpMatch>();
		new GameObject().AddComponent<Etcetera>();
		var bomb = new GameObject("Bomb").AddComponent<NetSkill>();
		var gem = new GameObject("Gem").AddComponent<NetSkill>();
		bomb.itemGold = 30; bomb.itemQuantity = 2; gem.itemCrystal = 5; gem.itemQuantity = 1;
		PlayerPrefs.SetInt("Bomb", 0); PlayerPrefs.SetInt("Gem", 0);
		var shop = Make("Shop", "Default", Vector3.zero, go => { }, typeof(ItemTemplate)).GetComponent<ItemTemplate>();
		shop.SetItem(bomb, true);
		Assert.Equal("30", shop.buttonState.guiText.text);
		Assert.Equal("0", shop.quantityBackground.guiText.text);
		shop.buttonState.Press();
		Assert.Equal(70, ItemInformation.gold);
		Assert.Equal("2", shop.quantityBackground.guiText.text);
		ItemInformation.gold = 20;
		UnityEngine.Object.FindObjectOfType<SetUpMatch>().UpdateGold();
		shop.buttonState.Press();
		Assert.Equal(20, ItemInformation.gold);
		shop.SetItem(gem, false);
		shop.buttonState.Press();
		ItemInformation.crystals = 5;
		shop.UpdateQuantity();
		shop.buttonState.Press();
		Assert.Equal(0, ItemInformation.crystals);
		Assert.Equal(1, PlayerPrefs.GetInt("Gem"));

		var inGame = Make("InGame", "Default", Vector3.zero, go => go.AddComponent<GUIText>(), typeof(ItemTemplateInGame), typeof(InGameItemStoreButton)).GetComponent<ItemTemplateInGame>();
		inGame.button = inGame.GetComponent<InGameItemStoreButton>();
		inGame.SetTemplate(bomb.gameObject);
		Assert.False(inGame.button.buttonBuy.gameObject.activeSelf);
		ItemInformation.gold = 40;
		inGame.BuyProduct();
		Assert.Equal(10, ItemInformation.gold);
		Assert.Equal("4", inGame.quantityBackground.guiText.text);

		var pack = Make("Pack", "Default", Vector3.zero, go => go.AddComponent<GUIText>().transform.parent = null, typeof(ItemPackage)).GetComponent<ItemPackage>();
		pack.itemsInPack = new Skill[0];
		pack.packQuantity = new[] { 5 };
		pack.UpdatePrice(4.99f, "$");
		Assert.Equal("$4.99", pack.guiText.text);
		pack.itemsInPack = new Skill[] { bomb };
		pack.BuyPackage();
		Assert.Equal(4, PlayerPrefs.GetInt("Bomb"));
	}
}
