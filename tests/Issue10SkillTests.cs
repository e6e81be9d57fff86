using System.Collections.Generic;
using UnityEngine;
using Xunit;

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

	static GameObject Unit(string name, string layer, Vector3 pos, string tag = "Hero")
	{
		var go = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
		go.transform.position = pos;
		go.AddComponent<uLinkNetworkView>();
		go.AddComponent<PlayMakerFSM>();
		go.AddComponent<SphereCollider>();
		var a = go.AddComponent<NetAttributesController>();
		a.hpMax = a.hpCurrent = 100;
		a.cooldownSkills = new float[6];
		a.cooldownToCast = new float[6];
		a.characterType = tag == "Hero" ? NetAttributesController.CharacterType.Hero : NetAttributesController.CharacterType.Minion;
		return go;
	}

	static NetSkillController Hero()
	{
		cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 20, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		var c = Unit("Hero", "BlueSide", Vector3.zero).AddComponent<NetSkillController>();
		c.cancelIcon = new List<GameObject>();
		return c;
	}

	static NetSkill AddSkill(NetSkillController c, int slot, NetSkill.typePosition type, float area = 3)
	{
		var go = new GameObject("Skill" + slot) { layer = LayerMask.NameToLayer("Ignore Raycast") };
		go.transform.parent = c.transform;
		go.transform.localPosition = Vector3.zero;
		go.AddComponent<uLinkNetworkView>();
		go.AddComponent<PlayMakerFSM>();
		go.AddComponent<SphereCollider>().isTrigger = true;
		go.GetComponent<SphereCollider>().radius = area;
		go.AddComponent<NetSkillPosition>();
		go.AddComponent<NetSkillTargets>();
		go.AddComponent<SkillScriptProbe>();
		var s = go.AddComponent<NetSkill>();
		s.positionType = type;
		s.customRange = true;
		s.skillRange = 6;
		c.skill[slot] = go;
		c.skillLevels[slot] = 1;
		c.maxSkillLevels[slot] = 3;
		return s;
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
}
