using UnityEngine;
using System.Runtime.CompilerServices;

using LegendaryMath;
using Tools;

public class PlayerOwner : uLink.MonoBehaviour
{	
	public PlayMakerFSM Fsm;
	public NetInteraction_Chase interaction_Chase;
	private NetAttributesController _attributes;
	private bool allPlayers = false;

	void uLink_OnNetworkInstantiate(uLink.NetworkMessageInfo info)
	{
	}
	
	[RPC]
	private void CanStartMatch()
	{
	}
	
	/// <summary>
	/// Same RPC name as PlayerCreator.SetTarget, but it takes a name and a position instead of a
	/// view ID, so the sender has to use this signature.
	/// </summary>
	[RPC]
	private void SetTarget(string targetName, Vector3 targetPos)
	{
	}
	
	[RPC]
	private void FailSkill(int i)
	{
	}
    
    [RPC]
	private void FailItem(int i)
	{
	}
}
