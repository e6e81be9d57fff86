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
	/// Static, so the counter is shared by every effect in the process.
	/// </summary>
	public static int global_effect_index = 0;

	List<GameObject> team;
	
	void Start () 
	{
	}
	
	public void ApplyEffectBuffAgent(GameObject agent)
	{
	}
	
	public void ApplyEffectBuff()
	{
	}
	
	public void ApplyEffectCurrentAgent(GameObject agent)
	{
	}
	
	public void ApplyEffectCurrent()
	{
	}

	void StunEffect(NetAttributesController agent)
    {
	}
	
	public void ApplyHealthOverTimeAgent(GameObject agent)
	{
	}
	
	public void ApplyHealthOverTime()
	{
	}
	
	public void OutOfEffectRange(GameObject agent)
	{
	}
	
	public void InEffectRange(GameObject agent)
	{
	}

	public void RemoveBuff(GameObject agent)
	{
	}
}
