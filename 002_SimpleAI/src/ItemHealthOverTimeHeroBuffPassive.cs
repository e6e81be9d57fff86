using UnityEngine;

/// <summary>
/// Passive heal-over-time buff switched on by slot index.
/// </summary>
public class ItemHealthOverTimeHeroBuffPassive : MonoBehaviour {
	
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
	}
	
	#region Passive
	//Used to activate the passive, only by the spell object
	public void ActivatePassive(int index)
	{
	}

	/// <summary>
	/// Applies the effect to whichever passives are currently active.
	/// </summary>
	void ApplyEffectCurrent()
	{
	}
	#endregion
	
	private void DeactivatePassive(int index)
	{
	}
}
