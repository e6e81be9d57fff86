using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A skill or item of a hero in single player; NetSkill is its networked twin.
/// </summary>
public class Skill : MonoBehaviour
{
	public int gold;
	public bool needTarget;
	public bool isAvailable;
	public GameObject hero;
	public GameObject target;
	public int indexLevel;
	public List<GameObject> redTeam = new List<GameObject>();
	public List<GameObject> blueTeam = new List<GameObject>();

	NetSkillEffect[] effects;

	public bool CheckUseConditions()
	{
		return isAvailable;
	}

	public void Trigger(Action<int, int> onConfirm)
	{
		// Every script on the skill gets ActivateSkill by message, as in the Net pipeline; the use
		// is then confirmed for the hero's team layer and the item's slot.
		isAvailable = false;
		SendMessage("ActivateSkill", 0, SendMessageOptions.DontRequireReceiver);
		onConfirm(transform.parent.gameObject.layer, ItemManager.instance.lstItens.IndexOf(gameObject));
	}

	public void ActivateSkill(int index)
	{
		// Every script on the skill gets ActivateSkill(level index) by message; the effects use this
		// level, the hero (the skill's parent) and the target, the hero unless one was set.
		indexLevel = index;
		hero = transform.parent.gameObject;
		if(!target) target = hero;
		Transform effectsParent = transform.Find("Effects");
		effects = effectsParent ? effectsParent.GetComponents<NetSkillEffect>() : GetComponents<NetSkillEffect>();
	}

	/* EFFECT CODE: the NetSkillEffect data applied to AttributesController */

	public virtual void ApplyEffectCurrent()
	{
		Apply(null, Current);
	}

	public virtual void ApplyEffectBuff()
	{
		Apply(null, Buff);
	}

	public virtual void ApplyEffectCurrentAgent(GameObject go)
	{
		Apply(go, Current);
	}

	public virtual void ApplyEffectBuffAgent(GameObject go)
	{
		Apply(go, Buff);
	}

	public virtual void RemoveBuff(GameObject go)
	{
		AttributesController agent = go.GetComponent<AttributesController>();
		foreach(NetSkillEffect effect in effects)
			if(effect.isHealthOverTime) agent.RemoveHealthOverTime(effect.effectID); else agent.RemoveBuff(effect.effectID);
	}

	void Current(NetSkillEffect e, AttributesController agent)
	{
		agent.SetCurrentHealth((int)e.effectHealthValue[indexLevel], e.ignoreArmor, e.ignoreInvincibility);
	}

	void Buff(NetSkillEffect e, AttributesController agent)
	{
		agent.SetBuff(e.effectID, hero, (AttributesController.BuffType)e.buffType, e.effectBuffValue[indexLevel], (AttributesController.EffectManagement)e.effectManagement, e.effectDuration[indexLevel],
			e.applicationTimes[indexLevel], e.applicationIntervals[indexLevel], e.applyBeforeFirstInterval, e.isStackable);
	}

	/// <summary>
	/// Each effect reaches the agent, or else its team (the caster alone, or the caster's or the enemy's
	/// units inside the skill's area), filtered as NetSkillEffect does; the enums match member for member.
	/// </summary>
	void Apply(GameObject agent, Action<NetSkillEffect, AttributesController> apply)
	{
		foreach(NetSkillEffect e in effects){
			List<GameObject> team = e.targetType == NetSkillEffect.typeTarget.CasterOnly ? new List<GameObject> { hero }
				: (e.targetType == NetSkillEffect.typeTarget.AllyTeam) == (hero.layer == LayerMask.NameToLayer("BlueSide")) ? blueTeam : redTeam;
			foreach(GameObject go in agent ? new List<GameObject> { agent } : team){
				AttributesController a = go.GetComponent<AttributesController>();
				if((e.ignoreCaster && go == hero) || !(go.CompareTag("Hero") ? e.affectHeroes : a.characterType == AttributesController.CharacterType.Minion ? e.affectMinions : e.affectStructures)) continue;
				apply(e, a);
				if(e.StunTarget) a.SetBuff(-e.effectID, hero, AttributesController.BuffType.MovementBuff, -(a.movement + a.movementBuff), AttributesController.EffectManagement.Duration, e.stunDuration[indexLevel], 1, 0, true, false);
			}
		}
	}
}
