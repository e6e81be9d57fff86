/*
 * Receives skill RPCs on a skill object and forwards each one to the NetSkill or NetSkillPosition
 * component beside it. The component lookup runs in Start and again when uLink instantiates the
 * object, so the references are set for objects that come from the network.
 */
using UnityEngine;
using LegendaryMath;

public class NetSkillWrapper : MonoBehaviour 
{
	private NetSkill skill;	
	private NetSkillPosition skillPosition;

	void Start()
	{		
		skill = GetComponent<NetSkill>();
		skillPosition = GetComponent<NetSkillPosition>();
	}
	
	void uLink_OnNetworkInstantiate(uLink.NetworkMessageInfo info)
	{
		Start();
	}
		
	[RPC]
	private void SetSkillPosType(NetSkill.typePosition tmpPosType)
	{
		skill.SetSkillPosType(tmpPosType);
	}
	
	[RPC]
	private void SetSkillTarget(uLink.NetworkViewID id)
	{
		skill.SetSkillTarget(id);
	}
	
	[RPC]
	private void SetSkillTargetByPosition(Vector3 pos)
	{
		skill.SetSkillTargetByPosition(pos);
	}
	
	[RPC]
	private void SetSkillTargetOpponent(uLink.NetworkViewID id)
	{
		skill.SetSkillTargetOpponent(id);
	}
	
	[RPC]
	private void SetOpponent(uLink.NetworkViewID id)
	{
		skillPosition.SetOpponent(id);
	}
	
	[RPC]
	private void SetSkillLocationTarget(Vector3 hitPos)
	{
		skillPosition.SetSkillLocationTarget(hitPos);
		
	}

	[RPC]
	private void SetTarget(Vector3 pos)
	{
		skillPosition.SetTarget(pos);
	}
	
	[RPC]
	private void SetOutOfRange(bool rangeness)
	{
		skillPosition.SetOutOfRange(rangeness);
	}
	
	[RPC]
	private void SetTempLocation(Vector3 hit)
	{
		skillPosition.SetTempLocation(hit);
	}	
	
	[RPC]
	private void RSChargePosition(Vector3 hit)
	{
		GetComponent<NetRedStormCharge>().SetChargePosition(hit);
	}

	[RPC]
	private void SetThisAsActiveSkill()
	{
		skillPosition.SetThisAsActiveSkill();
	}
	
	/// <summary>
	/// Called locally rather than by RPC. It fails the skill through NetSkill, while the FailSkill
	/// RPC goes through NetSkillPosition.
	/// </summary>
	public void FailSkillClient()
	{
		skill.FailSKill();
	}
	
	[RPC]
	private void FailSkill()
	{
		skillPosition.FailSkill();
	}
	
	[RPC]
	private void FinishAnticipation()
	{
		// On the server, the call is dropped unless this skill is in the Anticipation state; on
		// clients it always proceeds.
		if(uLink.Network.isServer && skill.heroAttributes.skillController.skillState[skill.indexSkill] != NetSkillController.state.Anticipation) return;
		skill.SetDidFinishAnticipation(true);
		skillPosition.FinishAnticipation();
	}
	
	[RPC]
	private void HideFeedback()
	{
		skill.HideFeedback();
	}
	
	[RPC]
	private void SetSkillOpponentTarget(Vector3 hit)
	{
		skillPosition.SetSkillOpponentTarget(hit);
	}
	
	[RPC] 
	private void SetSkillRotationTarget(Vector3 hit)
	{	
		skillPosition.SetSkillRotationTarget(hit);
	}
	
	[RPC]
	public void SetCanUseSkill(bool canUse)
	{		
		skillPosition.SetCanUseSkill(canUse);
	}
	
	[RPC]
	public void ActivateSkill(int index)
	{
		// On the server, activation tells every peer except the owner to finish anticipation; on a
		// client this does nothing.
		if(uLink.Network.isServer) GetComponent<uLink.NetworkView>().RPC("FinishAnticipation", uLink.RPCMode.OthersExceptOwner);
	}
}
