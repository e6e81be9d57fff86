using UnityEngine;
using LegendaryMath;

/// <summary>
/// Every [RPC] here is found by its method name, so renaming one breaks any sender that still uses
/// the old name.
/// </summary>
public class NetSkillWrapper : MonoBehaviour 
{
	private NetSkill skill;	
	private NetSkillPosition skillPosition;

	void Start()
	{		
	}
	
	void uLink_OnNetworkInstantiate(uLink.NetworkMessageInfo info)
	{
	}
		
	/// <summary>
	/// The parameter is the NetSkill.typePosition enum, so sender and receiver have to agree on its
	/// values.
	/// </summary>
	[RPC]
	private void SetSkillPosType(NetSkill.typePosition tmpPosType)
	{
	}
	
	[RPC]
	private void SetSkillTarget(uLink.NetworkViewID id)
	{
	}
	
	[RPC]
	private void SetSkillTargetByPosition(Vector3 pos)
	{
	}
	
	[RPC]
	private void SetSkillTargetOpponent(uLink.NetworkViewID id)
	{
	}
	
	[RPC]
	private void SetOpponent(uLink.NetworkViewID id)
	{
	}
	
	[RPC]
	private void SetSkillLocationTarget(Vector3 hitPos)
	{
		
	}

	[RPC]
	private void SetTarget(Vector3 pos)
	{
	}
	
	[RPC]
	private void SetOutOfRange(bool rangeness)
	{
	}
	
	[RPC]
	private void SetTempLocation(Vector3 hit)
	{
	}	
	
	[RPC]
	private void RSChargePosition(Vector3 hit)
	{
	}

	[RPC]
	private void SetThisAsActiveSkill()
	{
	}
	
	/// <summary>
	/// This public non-RPC entry point is separate from the private FailSkill RPC below.
	/// </summary>
	public void FailSkillClient()
	{
	}
	
	[RPC]
	private void FailSkill()
	{
	}
	
	[RPC]
	private void FinishAnticipation()
	{
	}
	
	[RPC]
	private void HideFeedback()
	{
	}
	
	[RPC]
	private void SetSkillOpponentTarget(Vector3 hit)
	{
	}
	
	[RPC] 
	private void SetSkillRotationTarget(Vector3 hit)
	{	
	}
	
	/// <summary>
	/// SetCanUseSkill and ActivateSkill are public, so local code can call them directly as well as
	/// over the network.
	/// </summary>
	[RPC]
	public void SetCanUseSkill(bool canUse)
	{		
	}
	
	[RPC]
	public void ActivateSkill(int index)
	{
	}
}
