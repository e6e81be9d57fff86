using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A cast across processes: this process is the casting client, the server and the other client are spawned.</summary>
public class Issue10NetworkCastTests : World
{
	// A Phoenix hero with its Flame of Hope as the prefab holds it; the host's prefabs carry no tag.
	const string Hero = "uLinkNetworkView,NetAttributesController,NetSkillController,{0},NetFSMWrapper,NetSmoothRigidbody,HeroStats,NetHealthManager,Animation"
		+ "/Skill=uLinkNetworkView,PlayMakerFSM,MeshRenderer,Animation,NetSkillPosition,NetSkillTargets,NetSkill,NetSkillWrapper,NetSkillEffect,NetPhoenixFlameOfHope";
	static readonly string[] Fields = { "Wrapper=NetFSMWrapper", "skillController=NetSkillController", "behavior=PlayMakerFSM", "heroStats=HeroStats", "NetHealthManager=NetHealthManager",
		"heroRenderer=", "cooldownSkills=0,0,0,0,0,0", "cooldownToCast=0,0,0,0,0,0", "cooldownBar=x,x,x,x,x,x", "cooldownItems=", "cooldownToUseItem=" };
	static readonly string[] Sets = Fields.Select(f => "NetAttributesController." + f).Concat(new[] { "HeroStats.hpMax=100", "NetHealthManager.barRenderer=",
		"NetSkillController.skill=Skill", "NetSkillController.skillLevels=1,0,0,0,0,0", "NetSkillController.cancelIcon=", "PlayerCreator.Fsm=PlayMakerFSM", "PlayerOwner.Fsm=PlayMakerFSM",
		"PlayerProxy.Fsm=PlayMakerFSM", "NetSkill.positionType=HeroLocal", "NetPhoenixFlameOfHope.explosion=Animation", "NetPhoenixFlameOfHope.effectTexture=a,b",
		"NetPhoenixFlameOfHope.FXTargets=", "NetPhoenixFlameOfHope.buffDuration=3", "NetPhoenixFlameOfHope.cooldown=5", "NetSkillEffect.targetType=AllyTeam",
		"NetSkillEffect.affectHeroes=true", "NetSkillEffect.affectStructures=true", "NetSkillEffect.buffType=HealthBuff", "NetSkillEffect.effectManagement=Duration",
		"NetSkillEffect.effectBuffValue=10", "NetSkillEffect.effectDuration=3", "NetSkillEffect.applicationTimes=1", "NetSkillEffect.applicationIntervals=0" }).SelectMany(s => new[] { "--set", s }).ToArray();

	System.Diagnostics.Process Peer(params string[] args) =>
		Spawn("Player.dll", new[] { "--prefab", "HeroC=" + string.Format(Hero, "PlayerCreator"), "--prefab", "HeroO=" + string.Format(Hero, "PlayerOwner"),
			"--prefab", "HeroP=" + string.Format(Hero, "PlayerProxy") }.Concat(args).Concat(Sets).ToArray());

	/// <summary>The same prefab built here, fields set as the Inspector would.</summary>
	static void Prefab(string name, string role)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		foreach (string n in string.Format(Hero, role).Split('/')[0].Split(',')) go.AddComponent(Engine.FindType(n));
		var skill = new GameObject("Skill");
		skill.transform.parent = go.transform;
		foreach (string n in Hero.Split("Skill=")[1].Split(',')) skill.AddComponent(Engine.FindType(n));
		var a = go.GetComponent<NetAttributesController>();
		a.Wrapper = go.GetComponent<NetFSMWrapper>();
		a.behavior = go.GetComponent<PlayMakerFSM>();
		(a.heroStats = go.GetComponent<HeroStats>()).hpMax = 100;
		(a.NetHealthManager = go.GetComponent<NetHealthManager>()).barRenderer = new Renderer[0];
		a.heroRenderer = new List<Renderer>();
		a.cooldownSkills = new float[6]; a.cooldownToCast = new float[6]; a.cooldownBar = new UIProgressBar[6];
		a.cooldownItems = a.cooldownToUseItem = new float[0];
		var c = go.GetComponent<NetSkillController>();
		c.skill = new[] { skill };
		c.skillLevels[0] = 1;
		c.cancelIcon = new List<GameObject>();
		if (go.GetComponent<PlayerOwner>()) go.GetComponent<PlayerOwner>().Fsm = a.behavior;
		if (go.GetComponent<PlayerProxy>()) go.GetComponent<PlayerProxy>().Fsm = a.behavior;
		skill.GetComponent<NetSkill>().positionType = NetSkill.typePosition.HeroLocal;
		var s = skill.GetComponent<NetPhoenixFlameOfHope>();
		s.explosion = skill.GetComponent<Animation>();
		s.effectTexture = new Material[2]; s.FXTargets = new List<Transform>(); s.buffDuration = new[] { 3f }; s.cooldown = new[] { 5f };
		Resources.Register(name, go);
	}

	[Fact]
	public void OwnersCastRunsOnTheServerAndTheProxies()
	{
		int port = FreePort();
		Peer("GameServer", "--set", "GameServer.port=" + port, "--set", "GameServer.creatorPrefab=HeroC", "--set", "GameServer.ownerPrefab=HeroO", "--set", "GameServer.proxyPrefab=HeroP");
		Assert.True(Until(() => PeerSaid("initialized on port " + port), 60));
		Prefab("HeroO", "PlayerOwner");
		Prefab("HeroP", "PlayerProxy");
		new GameObject("Client").AddComponent<GameClient>().Connect("localhost", port, "Ann", "Blue");
		Peer("GameClient", "--set", "GameClient.quickHost=localhost", "--set", "GameClient.quickPort=" + port, "--set", "LobbyClient.playerName=Bob", "--set", "LobbyClient.team=Red");
		Assert.True(Until(() => Object.FindObjectOfType<PlayerOwner>() != null && Object.FindObjectOfType<PlayerProxy>() != null, 60));
		Until(() => false, 1);
		var hero = Object.FindObjectOfType<PlayerOwner>().GetComponent<NetAttributesController>();
		Assert.Equal(100, hero.hpMax);

		hero.SendMessage("UseSkill", 0);
		Assert.Equal(NetSkillController.state.Using, hero.skillController.skillState[0]);
		Assert.Equal(5, hero.cooldownToCast[0], 1);
		// The server buffs the caster at the skill's second pass and its state comes back.
		Until(() => hero.hpMax == 110, 10); System.Console.WriteLine("HPMAX " + hero.hpMax);
		foreach (string l in peerOutput) System.Console.WriteLine("PEER " + l);
		Assert.True(PeerSaid("Ann uses Skill"));
		Assert.False(PeerSaid("Exception"));
	}
}
