/*
 * Manages a passive health-over-time item with one flag per item level. ChangeItemState enables or
 * disables a level. Enabling a new level runs ApplyEffectCurrent, and disabling one removes the
 * buff from the NetSkill's hero. StartMe must have created the flag array before any state change.
 */
using UnityEngine;

public class ItemHealthOverTimeHeroBuffPassive : MonoBehaviour, IPassiveItem {
	
	#region Constants
	
	private Skill					skill;
	private SkillPosition 			skillPosition;
	
	private bool bStarted;
	// Passive Buffs
	private bool[] isPassiveActive;
	
	#endregion
	// Use this for initialization
	private void StartMe()
	{
		// bStarted makes set-up run only once, so an existing flag array is never replaced.
		if(bStarted) return;
		bStarted = true;
		skill = GetComponent<Skill>();
		skillPosition = GetComponent<SkillPosition>();
		isPassiveActive = new bool[((NetSkill)skill).itemMaxLevel];
	}
	
	#region Passive
	//Used to activate the passive, only by the spell object
	public void ActivatePassive(int index)
	{
		if(isPassiveActive[index]) return;
		isPassiveActive[index] = true;
		// Re-applies health over time once for every active level. For example, with levels 0 and
		// 2 already on, enabling level 1 calls ApplyHealthOverTime three times.
		ApplyEffectCurrent();
	}

	void ApplyEffectCurrent()
	{
		foreach(bool active in isPassiveActive)
			if(active) ((NetSkill)skill).ApplyHealthOverTime();
	}
	#endregion
	
	private void DeactivatePassive(int index)
	{
		if(!isPassiveActive[index]) return;
		// Clears only this level's flag and then removes the buff from the hero held by the
		// NetSkill.
		isPassiveActive[index] = false;
		((NetSkill)skill).RemoveBuff(((NetSkill)skill).hero);
	}

	public void ChangeItemState(int index, Item.Outtell state)
	{
		if(state == Item.Outtell.enable) ActivatePassive(index);
		else DeactivatePassive(index);
	}
}
