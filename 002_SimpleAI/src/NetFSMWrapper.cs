using UnityEngine;
using System;

/// <summary>
/// Unity adds both required components when this is attached and blocks removing them while this
/// remains.
/// </summary>
[RequireComponent(typeof(uLinkNetworkView))]
[RequireComponent(typeof(PlayMakerFSM))]
public class NetFSMWrapper : uLink.MonoBehaviour 
{	
    /// <summary>
    /// RequireComponent guarantees a PlayMakerFSM on this object for behavior to refer to.
    /// </summary>
    private PlayMakerFSM behavior;
	
	void Start()
	{
		behavior = GetComponent<PlayMakerFSM>();
	}
    
    /// <summary>	
	/// 	Use FSM Name on bytes, better performance
	/// </summary>
	/// <param name='eventName'>
	/// Event name.
	/// </param>
    public void NetEvent(string eventName)
    {
		behavior = GetComponent<PlayMakerFSM>();
		behavior.SendEvent(eventName);
		int idx = Array.FindIndex(behavior.FsmEvents, e => e.Name == eventName);
		if (idx >= 0)
			networkView.RPC("FSMEvent", uLink.RPCMode.Others, (byte)idx);
	}
    
    /// <summary>
    /// The event travels as a one-byte index, so at most 256 events, numbered 0 to 255, can be
    /// addressed. SetNetBoolRPC and SetNetIntRPC have the same limit for their names.
    /// </summary>
    [RPC]
    public void FSMEvent(byte eventIdx)
    {
		behavior = GetComponent<PlayMakerFSM>();
		behavior.SendEvent(behavior.FsmEvents[eventIdx].Name);
	}
	
	/// <summary>
	/// Sets the net bool RP.
	/// Use Bool name converted to bytes
	/// </summary>
	/// <param name='boolIdx'>
	/// Bool index
	/// </param>
	/// <param name='boolean'>
	/// Boolean.
	/// </param>
	[RPC]
    public void SetNetBoolRPC(byte boolIdx, bool boolean)
    {
		GetComponent<PlayMakerFSM>().FsmVariables.BoolVariables[boolIdx].Value = boolean;
	}
	
	/// <summary>
	/// Sets the net bool name.	
	/// Call RPC 
	/// </summary>
	/// <param name='boolName'>
	/// Bool name.
	/// </param>
	/// <param name='boolean'>
	/// Boolean.
	/// </param>
	public void SetNetBool(string boolName, bool boolean)
    {
		behavior = GetComponent<PlayMakerFSM>();
		behavior.FsmVariables.GetFsmBool(boolName).Value = boolean;
		networkView.RPC("SetNetBoolRPC", uLink.RPCMode.Others, (byte)Array.FindIndex(behavior.FsmVariables.BoolVariables, v => v.Name == boolName), boolean);
	}
	
	/// <summary>
	/// Sets the net int RP.
	/// Use Int name as bytes
	/// </summary>
	/// <param name='intIdx'>
	/// Int index.
	/// </param>
	/// <param name='intValue'>
	/// Int value.
	/// </param>
	[RPC]
    public void SetNetIntRPC(byte intIdx, int intValue)
    {		
		GetComponent<PlayMakerFSM>().FsmVariables.IntVariables[intIdx].Value = intValue;
	}
	
	/// <summary>
	/// Sets the net int name.
	/// Call RPC
	/// </summary>
	/// <param name='intName'>
	/// Int name.
	/// </param>
	/// <param name='intValue'>
	/// Int value.
	/// </param>
	public void SetNetInt(string intName, int intValue)
    {
		behavior = GetComponent<PlayMakerFSM>();
		behavior.FsmVariables.GetFsmInt(intName).Value = intValue;
		networkView.RPC("SetNetIntRPC", uLink.RPCMode.Others, (byte)Array.FindIndex(behavior.FsmVariables.IntVariables, v => v.Name == intName), intValue);
	}
	
    ///<summary>
	/// Sets the chase.
	/// Used for skills
	/// </summary>
	/// <param name='targetPos'>
	/// Target position.
	/// </param>
	public void SetChaseOnServer(Vector3 targetPos)
	{		
		networkView.RPC("SetChase", uLink.RPCMode.Server, targetPos.x, targetPos.z);
	}
	
	/// <summary>
	/// NetSetChaseTarget and SetNetChaseOpponent take a view ID rather than a GameObject reference.
	/// </summary>
	public void NetSetChaseTarget(uLink.NetworkViewID id)
	{	
		networkView.RPC("SetChaseTargetFromClient", uLink.RPCMode.Server, id);
	}

	/// <summary>
	/// Sets the target.
	/// </summary>
	/// <param name='id'>
	/// Target view id.
	/// </param>
	public void SetTarget(uLink.NetworkViewID id)
	{
		networkView.RPC("SetTarget", uLink.RPCMode.Server, id);
	}

	/// <summary>
	/// Sets the net opponent.
	/// </summary>
	/// <param name='opp'>
	/// Opp.
	/// </param>
	public void SetNetOpponent(GameObject opp)
	{
		networkView.RPC("SetOpponent", uLink.RPCMode.Server, uLink.NetworkView.Get(opp).viewID);
	}
    
    public void SetNetChaseOpponent(uLink.NetworkViewID id)
    {
		networkView.RPC("SetChaseOpponent", uLink.RPCMode.Server, id);
	}
}
