using UnityEngine;

/// <summary>
/// Drives a skill's effects: those the Inspector lists, else the ones under this object.
/// </summary>
public class SkillEffectManager : MonoBehaviour
{
	public NetSkillEffect[] effects;

	void Awake()
	{
		if(effects == null || effects.Length == 0) effects = GetComponentsInChildren<NetSkillEffect>();
	}

	public void ApplyEffectCurrent()
	{
		foreach(NetSkillEffect effect in effects) effect.ApplyEffectCurrent();
	}

	public void ApplyHealthOverTime()
	{
		foreach(NetSkillEffect effect in effects) effect.ApplyHealthOverTime();
	}

	public void ApplyEffectCurrentAgent(GameObject agent)
	{
		foreach(NetSkillEffect effect in effects) effect.ApplyEffectCurrentAgent(agent);
	}

	public void ApplyEffectBuffAgent(GameObject agent)
	{
		foreach(NetSkillEffect effect in effects) effect.ApplyEffectBuffAgent(agent);
	}

	public void ApplyHealthOverTimeAgent(GameObject agent)
	{
		foreach(NetSkillEffect effect in effects) effect.ApplyHealthOverTimeAgent(agent);
	}

	public void RemoveBuff(GameObject agent)
	{
		foreach(NetSkillEffect effect in effects) effect.RemoveBuff(agent);
	}
}
