/*
 * Tracks a passive hero buff per item level. ChangeItemState enables or disables one level.
 * Enabling applies the skill's buff once, and disabling removes the buff from the NetSkill's hero.
 * StartMe must have sized the flag array from itemMaxLevel before a state change.
 */
using UnityEngine;

public class ItemHeroBuffPassive : MonoBehaviour, IPassiveItem {
	
	private const string PLAY = "Play";
	private const string ACTIVATE = "Activate";
	private const string SKILL_PASS_1 = "SkillPass1";
	private const string SKILL_PASS_2 = "SkillPass2";
	
	private Skill					skill;
	private SkillPosition 			skillPosition;
	private SkillTargets 			skillTargets;
	
	private int			skillIndex;
	private int 		team;
	
	private Transform	myTransform;
	
	// Passive Buffs
	private bool[] isUsed;
	
	// Use this for initialization
	private void StartMe()
	{
		myTransform = transform;
		skill = GetComponent<Skill>();
		skillPosition = GetComponent<SkillPosition>();
		skillTargets = GetComponent<SkillTargets>();
		// The null check keeps flags already set if StartMe runs again. The cast requires a
		// NetSkill.
		if(isUsed == null) isUsed = new bool[((NetSkill)skill).itemMaxLevel];
	}

	#region Passive
	//Used to activate the passive, only by the spell object
	public void ActivatePassive(int index)
	{
		// Enabling a level that is already on does nothing, so the buff is applied at most once
		// per level.
		if(isUsed[index]) return;
		isUsed[index] = true;
		// Records the most recently enabled level. Disabling a level does not change this value.
		skillIndex = index;
		skill.ApplyEffectBuff();
	}
	
	private void DeactivatePassive(int index)
	{
		if(!isUsed[index]) return;
		isUsed[index] = false;
		((NetSkill)skill).RemoveBuff(((NetSkill)skill).hero);
	}

	#endregion

	public void ChangeItemState(int index, Item.Outtell state)
	{
		// Only Item.Outtell.enable activates. Every other state deactivates.
		if(state == Item.Outtell.enable) ActivatePassive(index);
		else DeactivatePassive(index);
	}
}
