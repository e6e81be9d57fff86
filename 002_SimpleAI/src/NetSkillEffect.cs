/*
 * Applies one effect of a skill to units. The effect can be an instant health change, a buff or a
 * health-over-time, each read from per-level arrays at the skill's indexLevel, and can add an
 * optional stun. The whole-team forms walk Team(), which gives the caster alone or the units
 * NetSkillTargets has gathered in the skill's area for the allied or enemy side. The per-unit
 * forms filter each unit by kind through Affects. Aura effects are applied when a unit enters the
 * area and removed when it leaves. Each effect takes its own id from a shared counter, and the
 * caster's match index goes with each application.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetSkillEffect : MonoBehaviour 
{
	public enum typeTarget{
		CasterOnly,
		AllyTeam,
		EnemyTeam
	};
	
	const string TAG_HERO = "Hero";
	
	NetSkill skill;
	
	public bool	affectHeroes	= false;
	public bool affectMinions   = false;
	public bool affectStructures = false;
	public typeTarget targetType;
	public bool ignoreCaster;
	public NetAttributesController.BuffType buffType;
	public NetAttributesController.EffectManagement effectManagement;
	public bool StunTarget;
	/// <summary>
	/// Every per-level array needs an entry for each level the skill can reach, indexed from zero.
	/// </summary>
	public float[] stunDuration;
	public float[] effectHealthValue;
	public float[] effectHealthValueIncreasePerApplication;
	public float[] effectBuffValue;
	public float[] effectDuration;
	public int[] applicationTimes;
	public float[] applicationIntervals;
	public bool isHealthOverTime;
	public bool applyBeforeFirstInterval;
	public bool ignoreArmor;
	public bool ignoreInvincibility;
	
	public bool isStackable;
	
	int redSideLayer;
	int blueSideLayer;
	int layer;
	
	NetAttributesController agentAttributes;
	
	
	
	[HideInInspector]
	public int effectID = 0;
	
	/// <summary>
	/// A counter shared by every effect. Each Awake takes the next value, so the first effect
	/// created gets id 1.
	/// </summary>
	public static int global_effect_index = 0;

	List<GameObject> team;
	
	void Awake () 
	{
		skill = GetComponentInParent<NetSkill>();
		redSideLayer = LayerMask.NameToLayer("RedSide");
		blueSideLayer = LayerMask.NameToLayer("BlueSide");
		effectID = ++global_effect_index;
	}
	
	public void ApplyEffectBuffAgent(GameObject agent)
	{
		// Affects also stores the unit's attributes in agentAttributes, which the following lines
		// use.
		if(!Affects(agent)) return;
		int level = skill.indexLevel;
		agentAttributes.SetBuff(effectID, skill.heroAttributes.matchIndex, skill.hero, buffType, effectBuffValue[level], effectManagement, effectDuration[level],
			applicationTimes[level], applicationIntervals[level], applyBeforeFirstInterval, isStackable);
		if(StunTarget) StunEffect(agentAttributes);
	}
	
	public void ApplyEffectBuff()
	{
		foreach(GameObject agent in Team())
			ApplyEffectBuffAgent(agent);
	}
	
	public void ApplyEffectCurrentAgent(GameObject agent)
	{
		if(!Affects(agent)) return;
		// The health value is cast to int, so 12.8 becomes 12. Its sign is passed to
		// SetCurrentHealth unchanged.
		agentAttributes.SetCurrentHealth((int)effectHealthValue[skill.indexLevel], skill.heroAttributes.matchIndex, ignoreArmor, ignoreInvincibility);
		if(StunTarget) StunEffect(agentAttributes);
	}
	
	public void ApplyEffectCurrent()
	{
		foreach(GameObject agent in Team())
			ApplyEffectCurrentAgent(agent);
	}

	/// <summary>
	/// The stun is a movement buff of minus the unit's movement plus its movement buff; for
	/// example, movement 5 with buff 1 gives -6. It uses the negated effect id so it is kept apart
	/// from the effect's own buff, with one application and no interval.
	/// </summary>
	void StunEffect(NetAttributesController agent)
    {
		// A stun holds the agent still for its duration and shows the stun on every peer.
		agent.SetBuff(-effectID, skill.heroAttributes.matchIndex, skill.hero, NetAttributesController.BuffType.MovementBuff, -(agent.movement + agent.movementBuff),
			NetAttributesController.EffectManagement.Duration, stunDuration[skill.indexLevel], 1, 0, true, false);
		agent.SendMessage("StunEffect");
		agent.networkView.RPC("StunEffect", uLink.RPCMode.Others);
	}
	
	public void ApplyHealthOverTimeAgent(GameObject agent)
	{
		if(!Affects(agent)) return;
		int level = skill.indexLevel;
		agentAttributes.SetHealthOverTime(effectID, skill.heroAttributes.matchIndex, skill.hero, effectManagement, effectHealthValue[level], effectHealthValueIncreasePerApplication[level],
			applicationTimes[level], applicationIntervals[level], effectDuration[level], ignoreArmor, ignoreInvincibility, applyBeforeFirstInterval, isStackable);
		if(StunTarget) StunEffect(agentAttributes);
	}
	
	public void ApplyHealthOverTime()
	{
		foreach(GameObject agent in Team())
			ApplyHealthOverTimeAgent(agent);
	}
	
	public void OutOfEffectRange(GameObject agent)
	{
		if(effectManagement == NetAttributesController.EffectManagement.Aura)
			agent.GetComponent<NetAttributesController>().OutOfEffectRange(effectID);
	}
	
	public void InEffectRange(GameObject agent)
	{
		// An aura is applied only to units of its own target team and only when the effect is an
		// aura.
		if(effectManagement != NetAttributesController.EffectManagement.Aura || !Team().Contains(agent)) return;
		if(isHealthOverTime)
			ApplyHealthOverTimeAgent(agent);
		else
			ApplyEffectBuffAgent(agent);
	}

	public void RemoveBuff(GameObject agent)
	{
		// Health-over-time effects and buffs are removed from different lists, both keyed by this
		// effect's id.
		agentAttributes = agent.GetComponent<NetAttributesController>();
		if(isHealthOverTime)
			agentAttributes.RemoveHealthOverTime(effectID);
		else
			agentAttributes.RemoveBuff(effectID);
	}

	/// <summary>
	/// The caster alone, or the caster's or the enemy's units inside the skill's area.
	/// </summary>
	List<GameObject> Team()
	{
		layer = skill.hero.layer;
		// The allied team is blue when the caster is on BlueSide. For example, a caster on RedSide
		// with EnemyTeam gives false == false, which is true, so the blue list is used. The list
		// is copied, so the trigger lists can change without affecting this walk.
		if(targetType == typeTarget.CasterOnly)
			team = new List<GameObject> { skill.hero };
		else
			team = new List<GameObject>((targetType == typeTarget.AllyTeam) == (layer == blueSideLayer) ? skill.blueTeam : skill.redTeam);
		return team;
	}
	
	bool Affects(GameObject agent)
	{
		if(ignoreCaster && agent == skill.hero) return false;
		agentAttributes = agent.GetComponent<NetAttributesController>();
		// Heroes are recognised by tag and minions by character type; anything else counts as a
		// structure.
		if(agent.CompareTag(TAG_HERO)) return affectHeroes;
		if(agentAttributes.characterType == NetAttributesController.CharacterType.Minion) return affectMinions;
		return affectStructures;
	}
}
