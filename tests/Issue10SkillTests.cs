/*
 * Exercises one hero's skill pipeline, unit ranges and input in a single process with no server.
 * Make builds each object inactive, runs the caller's setup and only then activates it. Unit uses
 * Make to build a networked unit with 100 health and 10 damage, and Hero adds a NetSkillController
 * plus a top-down camera. AddSkill hangs a skill child under a hero, with a trigger of radius 3
 * and a range of 6. Tap turns a world point into a press and release through that camera, while
 * SkillScriptProbe logs what a skill's script receives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using State = NetSkillController.state;
using NA = NetAttributesController;

/// <summary>Stands for a hero's skill script: it records what the pipeline sends it.</summary>
public class SkillScriptProbe : MonoBehaviour
{
	/// <summary>
	/// activations counts ActivateSkill calls; level holds the last argument and is -1 until the
	/// first call.
	/// </summary>
	public int activations, level = -1;
	/// <summary>
	/// passive is a log in call order: +i for each ActivatePassive and -i for each
	/// DeactivatePassive.
	/// </summary>
	public string passive = "";
	/// <summary>
	/// These methods are private, so they are reached by message name.
	/// </summary>
	void ActivateSkill(int i) { activations++; level = i; }
	void ActivatePassive(int i) { passive += "+" + i; }
	void DeactivatePassive(int i) { passive += "-" + i; }
}

public class Issue10SkillTests : World
{
	/// <summary>
	/// Set by each Hero call and read by Tap, so a test that taps must create its hero first.
	/// </summary>
	static Camera cam;

	// Built inactive and woken once set, as a prefab's Inspector values precede Awake.
	static T Make<T>(string layer, Transform parent, Vector3 pos, Action<GameObject> set) where T : Component
	{
		var go = new GameObject(layer) { layer = LayerMask.NameToLayer(layer) };
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.position = pos;
		// isTrigger takes the Transform's truth value: children such as skills and ranges get
		// trigger colliders, while root units get solid ones.
		go.AddComponent<SphereCollider>().isTrigger = parent;
		set(go);
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	static NA Unit(string layer, Vector3 pos, string tag = "Hero", Action<NA> set = null) =>
		Make<NA>(layer, null, pos, go => {
			go.tag = tag;
			go.AddComponent<uLinkNetworkView>();
			var a = go.AddComponent<NA>();
			a.NetHealthManager = go.AddComponent<NetHealthManager>();
			a.NetHealthManager.healthBar = go.AddComponent<UIProgressBar>();
			a.NetHealthManager.barRenderer = new Renderer[0];
			a.behavior = go.AddComponent<PlayMakerFSM>();
			a.heroStats = go.AddComponent<HeroStats>();
			// HeroStats and the attributes both get 100 and 10; the health checks below count down
			// from 100.
			a.heroStats.hpMax = a.hpMax = 100; a.heroStats.damage = a.damage = 10; a.myStringLayer = layer;
			// Any tag other than Hero makes a Minion.
			a.characterType = tag == "Hero" ? NA.CharacterType.Hero : NA.CharacterType.Minion;
			a.cooldownSkills = new float[6]; a.cooldownToCast = new float[6]; a.cooldownBar = new UIProgressBar[6];
			// Item slots are empty arrays, while skills get six slots.
			a.cooldownItems = a.cooldownToUseItem = new float[0];
			a.spawnPoint = go.transform; a.heroRenderer = new List<Renderer>();
			// The caller's changes run last, still before activation.
			set?.Invoke(a);
		});

	static NetSkillController Hero(Action<NA> set = null)
	{
		// Each call replaces the static camera. Placed 20 above the origin and turned 90 about x,
		// it looks straight down, so screen points map onto the ground plane.
		cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 20, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		return Unit("BlueSide", Vector3.zero, "Hero", a => { a.gameObject.AddComponent<NetSkillController>().cancelIcon = new List<GameObject>(); set?.Invoke(a); })
			.GetComponent<NetSkillController>();
	}

	static NetSkill AddSkill(NetSkillController c, int slot, NetSkill.typePosition type, Action<GameObject> set = null)
	{
		// The skill sits on Ignore Raycast at the hero's position. Its collider is a trigger
		// because it has a parent, and its radius is 3; with customRange, its reach for a tap is
		// 6.
		c.skill[slot] = Make<NetSkill>("Ignore Raycast", c.transform, c.transform.position, go => {
			go.AddComponent<PlayMakerFSM>();
			go.GetComponent<SphereCollider>().radius = 3;
			go.AddComponent<NetSkillPosition>();
			go.AddComponent<NetSkillTargets>();
			go.AddComponent<SkillScriptProbe>();
			var s = go.AddComponent<NetSkill>();
			s.positionType = type; s.customRange = true; s.skillRange = 6;
			set?.Invoke(go);
		}).gameObject;
		// Level and cap both start at 1 so the skill can be cast at once; the level-up test resets
		// them.
		c.skillLevels[slot] = c.maxSkillLevels[slot] = 1;
		return c.skill[slot].GetComponent<NetSkill>();
	}

	static void Tap(Vector3 world)
	{
		Input.mousePosition = cam.WorldToScreenPoint(world);
		// One frame pressed, one frame released.
		foreach (bool down in new[] { true, false }) { Input.SetMouseButton(0, down); Frames(1); }
	}

	[Fact]
	public void CastOnTappedOpponentInRangeElseFails()
	{
		NetSkillController c = Hero();
		NetSkill s = AddSkill(c, 0, NetSkill.typePosition.Opponent);
		// A tap selects by the collider's parent on the enemy's camera layer, past the enemy's own root collider.
		var enemy = new GameObject("Enemy", typeof(SphereCollider)) { layer = LayerMask.NameToLayer("MainCameraRed") };
		new GameObject("Body").AddComponent<SphereCollider>().transform.parent = enemy.transform;
		// At distance 4 the enemy is inside the range of 6.
		enemy.transform.position = new Vector3(4, 0, 0);
		c.StartMe();
		c.UseSkill(0);
		// A targeted skill waits in Anticipation for the tap.
		Assert.Equal(State.Anticipation, c.skillState[0]);
		Tap(enemy.transform.position);
		var probe = s.GetComponent<SkillScriptProbe>();
		// ActivateSkill received 0, and the skill is now in use and grayed.
		Assert.Equal(0, probe.level);
		Assert.Equal(State.Using, c.skillState[0]);
		Assert.True(c.inGray[0]);

		s.SetFinishedSkill();
		// At 8 away, beyond the range of 6, the next tap fails: no new activation, the state
		// returns to Ready, and OnFailSkill reaches the skill's FSM.
		enemy.transform.position = new Vector3(0, 0, 8);
		c.UseSkill(0);
		Tap(enemy.transform.position);
		Assert.Equal(1, probe.activations);
		Assert.Equal(State.Ready, c.skillState[0]);
		Assert.Contains("OnFailSkill", s.GetComponent<PlayMakerFSM>().Fsm.Events);

		// With a cooldown of 5 still to run, UseSkill does not leave Ready.
		c.GetComponent<NA>().cooldownToCast[0] = 5;
		c.UseSkill(0);
		Assert.Equal(State.Ready, c.skillState[0]);
	}

	[Fact]
	public void LevelUpSpendsPointsUltimateWaitsAndPassiveSwitches()
	{
		NetSkillController c = Hero(a => { a.skillPoints = 2; a.nextUltimateSkill = 6; });
		var passive = AddSkill(c, 0, NetSkill.typePosition.HeroStay, go => go.GetComponent<NetSkill>().isPassive = true).GetComponent<SkillScriptProbe>();
		AddSkill(c, 1, NetSkill.typePosition.Opponent);
		// Both slots start unlearned, and only slot 0 may reach level 2.
		c.skillLevels[0] = c.skillLevels[1] = 0;
		c.maxSkillLevels[0] = 2;
		c.StartMe();
		// Slot 1 is asked first but stays at 0, while both points go to slot 0, as the checks
		// show.
		c.LevelUpSkill(1);
		c.LevelUpSkill(0);
		c.LevelUpSkill(0);
		Assert.Equal(new[] { 2, 0 }, c.skillLevels[..2]);
		Assert.Equal(0, c.GetComponent<NA>().skillPoints);
		// After two level-ups of the passive the log reads +0-0+1; DeactivateAllPassive then
		// appends -1.
		Assert.Equal("+0-0+1", passive.passive);
		c.DeactivateAllPassive();
		Assert.Equal("+0-0+1-1", passive.passive);
	}

	[Fact]
	public void AreaKeepsTeamsAndEffectsHitTheirTeamWithAuras()
	{
		NetSkillController c = Hero();
		NetSkill s = AddSkill(c, 0, NetSkill.typePosition.HeroStay, go => {
			var fx = new GameObject("Effects");
			fx.transform.parent = go.transform;
			var hit = fx.AddComponent<NetSkillEffect>();
			// The hit takes 30 health from enemy heroes, permanently.
			hit.targetType = NetSkillEffect.typeTarget.EnemyTeam; hit.affectHeroes = true; hit.effectHealthValue = new[] { -30f };
			hit.effectManagement = NA.EffectManagement.Permanent;
			var aura = fx.AddComponent<NetSkillEffect>();
			// The aura gives allied minions a zero damage buff once, so its only trace is the
			// listBuffAttributes entry.
			aura.affectMinions = true; aura.targetType = NetSkillEffect.typeTarget.AllyTeam;
			aura.buffType = NA.BuffType.DamageBuff;
			aura.effectBuffValue = aura.effectHealthValue = aura.effectDuration = aura.applicationIntervals = new[] { 0f };
			aura.applicationTimes = new[] { 1 };
		});
		// Both units lie inside the skill's radius of 3: the enemy 2 along x, the ally minion 2
		// along z.
		NA enemy = Unit("RedSide", new Vector3(2, 0, 0)), ally = Unit("BlueSide", new Vector3(0, 0, 2), "Minion");
		c.StartMe();
		s.opponent = enemy.gameObject;
		// Two frames let the trigger contacts reach the skill.
		Frames(2);
		Assert.Contains(enemy.gameObject, s.redTeam);
		Assert.Single(ally.listBuffAttributes);
		var isValid = s.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmBool("isValid");
		Assert.True(isValid.Value);
		s.ApplyEffectCurrent();
		// 100 minus 30 leaves the enemy at 70; the ally, untouched by the EnemyTeam effect, keeps
		// 100.
		Assert.Equal(70, enemy.hpCurrent);
		Assert.Equal(100, ally.hpCurrent);

		// At (9,0,9), about 12.7 from the skill, both units leave the radius: the team list
		// empties, the aura is marked out of range and isValid drops.
		ally.transform.position = enemy.transform.position = new Vector3(9, 0, 9);
		Frames(1);
		Assert.Empty(s.redTeam);
		Assert.True(ally.listBuffAttributes[0].outrangedAura);
		Assert.False(isValid.Value);
	}

	[Fact]
	public void ShotFliesToTargetAndHits()
	{
		NA shooter = Unit("BlueSide", Vector3.zero), target = Unit("RedSide", new Vector3(5, 0, 0));
		var shot = new GameObject().AddComponent<NetAmmunition>();
		shot.transform.parent = shooter.transform;
		// The target is 5 away at speed 10, and the test allows 30 frames; the hit costs the 10
		// damage both units carry.
		shot.speed = 10; shot.target = target.transform; shot.activated = true;
		Frames(30);
		Assert.Equal(90, target.hpCurrent);
		Assert.False(shot.activated);
	}

	[Fact]
	public void RangesSetOpponentSendEventsAndQuitChase()
	{
		NA minion = Unit("BlueSide", Vector3.zero, "Minion"), enemy = Unit("RedSide", new Vector3(4, 0, 0), "Minion");
		foreach (var range in new[] { NetTriggerControllers.tipo.View, NetTriggerControllers.tipo.Attack })
			Make<NetTriggerControllers>("Ignore Raycast", minion.transform, Vector3.zero, go => { go.AddComponent<NetTriggerControllers>().range = range; go.GetComponent<SphereCollider>().radius = 3 + 3 * (int)range; });
		PlayMakerFSM fsm = minion.behavior;
		Frames(3);
		// At 4 away the enemy is within view range and becomes Opponent.
		Assert.Same(enemy.gameObject, fsm.FsmVariables.GetFsmGameObject("Opponent").Value);
		enemy.transform.position = new Vector3(2, 0, 0);
		Frames(2);
		// At 2 away it is within attack range, so isValid is set.
		Assert.True(fsm.FsmVariables.GetFsmBool("isValid").Value);
		enemy.transform.position = new Vector3(9, 0, 0);
		Frames(2);
		// At 9 away it leaves attack range; by then the FSM has received Chase, Attack and
		// OutOfAttackRange, in that order.
		Assert.Equal(new[] { "Chase", "Attack", "OutOfAttackRange" }, fsm.Fsm.Events);

		// A TriggerPlayer with a quit time of 0.1 ends the chase within ten frames, clearing
		// Opponent and sending Idle.
		Make<TriggerPlayer>("Ignore Raycast", minion.transform, Vector3.zero, go => go.AddComponent<TriggerPlayer>().timeToQuitChase = 0.1f);
		Frames(10);
		Assert.Null(fsm.FsmVariables.GetFsmGameObject("Opponent").Value);
		Assert.Contains("Idle", fsm.Fsm.Events);
	}

	[Fact]
	public void TapsMoveOrAttackPinchZoomsAndNearDeathShows()
	{
		NetSkillController c = Hero();
		var input = new GameObject().AddComponent<NetInputController>();
		// Taps move the hero only onto the Ground layer; the 50 by 50 box below is that ground.
		input.movementMask = 1 << LayerMask.NameToLayer("Ground");
		input.currentZoom = 8;
		var screen = new GameObject("FeedbackNearDeath").AddComponent<MeshRenderer>();
		screen.enabled = false;
		new GameObject { layer = LayerMask.NameToLayer("Ground") }.AddComponent<BoxCollider>().size = new Vector3(50, 0.1f, 50);
		NA enemy = Unit("RedSide", new Vector3(-4, 0, 0));
		input.SetObject(c.gameObject, null);
		PlayMakerFSM fsm = c.GetComponent<PlayMakerFSM>();
		Tap(new Vector3(3, 0, 3));
		// A ground tap sets the FSM's target to the tapped point, with x about 3.
		Assert.Equal(3, fsm.FsmVariables.GetFsmVector3("target").Value.x, 1);
		Tap(enemy.transform.position);
		Assert.Same(enemy.gameObject, fsm.FsmVariables.GetFsmGameObject("Opponent").Value);
		// The ground tap sent Move To Target, and the tap on the enemy sent SetChase.
		Assert.Equal(new[] { "Move To Target", "SetChase" }, fsm.Fsm.Events);
		AddSkill(c, 0, NetSkill.typePosition.Local);
		c.StartMe();
		// Called through the input controller, the Local skill also waits in Anticipation.
		input.UseSkill(0);
		Assert.Equal(State.Anticipation, c.skillState[0]);
		// A location skill targets the ally under the tap, past the ally's own root collider.
		NA friend = Unit("MainCameraBlue", Vector3.zero);
		new GameObject("Body").AddComponent<SphereCollider>().transform.parent = friend.transform;
		friend.transform.position = new Vector3(2, 0, 0);
		Tap(friend.transform.position);
		Assert.Equal(State.Using, c.skillState[0]);

		Input.touches = new[] { new Touch { position = new Vector2(400, 300) }, new Touch { position = new Vector2(500, 300) } };
		Frames(1);
		Input.touches[1].position.x = 800;
		Frames(1);
		// Two touches start 100 apart and spread to 400; the pinch takes the zoom from 8 to
		// minDistance.
		Assert.Equal(input.minDistance, input.currentZoom);
		c.GetComponent<NA>().hpCurrent = 10;
		Frames(1);
		// Health of 10 out of 100 turns on the FeedbackNearDeath renderer.
		Assert.True(screen.enabled);
	}
}
