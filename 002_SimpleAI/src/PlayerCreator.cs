using UnityEngine;

using LegendaryMath;
using Tools;

public class PlayerCreator : uLink.MonoBehaviour
{
	#region constants
	
	/// <summary>
	/// These names contain spaces and mixed case, and any match against them is exact.
	/// </summary>
	private const string IS_VALID = "isValid";	
	private const string OPPONENT = "Opponent";
	private const string SET_CHASE = "SetChase";
	private const string TARGET = "target";
	private const string PLAYER_HERO = "PlayerHero";
	private const string SKILL = "Skill";	
	private const string MOVE_TO_TARGET = "Move To Target";
	private const string TARGET_SET = "Target Set";
	private const string USE_SKILL = "UseSkill";
	private const string LEVELUP_SKILL = "IncreaseSkillLevel";
	
	/// <summary>
	/// MAX_TIME_WAIT is 10 and MAX_TIMEOUT is 30, so the wait limit is the shorter of the two.
	/// </summary>
	private const float MAX_TIMEOUT = 30;
	private const float MAX_TIME_WAIT = 10;
		
	#endregion
	
	
	/// <summary>
	/// Fsm and interaction_Chase are public, so they are assigned from outside this class.
	/// </summary>
	public PlayMakerFSM Fsm;
	public NetInteraction_Chase interaction_Chase;
	
	private NetAttributesController _attributes;
	
	private bool isStarted = false;
	private bool canStart = false;
	private float timeToStart = 0;
	private float timeOut = 0;
		
	private NetAIStats netAIStats = null;

	void uLink_OnNetworkInstantiate(uLink.NetworkMessageInfo info)
	{
		_attributes = GetComponent<NetAttributesController>();
		_attributes.isNetworkPlayer = true;
		_attributes.userName = info.networkView.initialData.ReadString();
		_attributes.SetLayers(info.networkView.initialData.ReadString() + "Side");
		_attributes.skinIndex = info.networkView.initialData.ReadInt32();
		netAIStats = (NetAIStats)FindObjectOfType(typeof(NetAIStats));
		if (netAIStats != null)
			netAIStats.SetHero(_attributes);
		timeToStart = Time.time + MAX_TIME_WAIT;
		timeOut = Time.time + MAX_TIMEOUT;
	}
	
	[RPC] 
	private void AllCharSpawned()
	{
		canStart = true;
	}
	
	void Update()
	{
		if (isStarted || timeOut == 0)
			return;
		if (canStart || Time.time > Mathf.Min(timeToStart, timeOut))
		{
			isStarted = true;
			networkView.RPC("CanStartMatch", uLink.RPCMode.Owner);
		}
	}
	
//---------------------------RPCs------------------------
	
	[RPC]
	private void SetChaseOpponent(uLink.NetworkViewID id)
	{
		SetOpponent(id);
		_attributes.Wrapper.SetNetBool(SET_CHASE, true);
		_attributes.Wrapper.NetEvent(TARGET_SET);
	}
	
	/// <summary>
	/// Only X and Z cross the network here, and no height is part of this RPC.
	/// </summary>
	[RPC]	
	private void SetChase(float posX, float PosZ)
	{
		Fsm.FsmVariables.GetFsmVector3(TARGET).Value = new Vector3(posX, transform.position.y, PosZ);
		_attributes.Wrapper.SetNetBool(IS_VALID, false);
		_attributes.Wrapper.NetEvent(MOVE_TO_TARGET);
	}
	
	[RPC]
	private void SetChaseTargetFromClient(uLink.NetworkViewID id)
	{
		interaction_Chase.SetChaseTarget(uLink.NetworkView.Find(id).gameObject);
	}
	
	[RPC]
	private void SetTarget(uLink.NetworkViewID id)
	{
		GameObject target = uLink.NetworkView.Find(id).gameObject;
		_attributes.target = target;
		networkView.RPC("SetTarget", uLink.RPCMode.Owner, target.name, target.transform.position);
    }
	
	[RPC]
	private void SetOpponent(uLink.NetworkViewID nvView)
	{
		GameObject opponent = uLink.NetworkView.Find(nvView).gameObject;
		_attributes.netOpponent = opponent;
		Fsm.FsmVariables.GetFsmGameObject(OPPONENT).Value = opponent;
		_attributes.Wrapper.SetNetBool(IS_VALID, true);
	}
	
	[RPC]
	private void TryUseSkill(int IndexSkill)
	{
		GameObject skill = _attributes.skillController.skill[IndexSkill];
		if (skill == null || _attributes.disableSkills || _attributes.skillController.skillState[IndexSkill] != NetSkillController.state.Ready)
		{
			FailSkill(IndexSkill);
			return;
		}
		Fsm.FsmVariables.GetFsmGameObject(SKILL).Value = skill;
		_attributes.skillController.UseSkill(IndexSkill);
		networkView.RPC("ProxyUseSkill", uLink.RPCMode.OthersExceptOwner, IndexSkill);
	}
	
	[RPC]
	private void FailSkill(int index)
	{
		networkView.RPC("FailSkill", uLink.RPCMode.Owner, index);
	}
	
	[RPC]
	private void FailItem(int index)
	{
		networkView.RPC("FailItem", uLink.RPCMode.Owner, index);
	}
	
	[RPC]
	private void TryUseItem(int IndexItem)
	{	
		GameObject item = _attributes.skillController.items[IndexItem];
		if (item == null || _attributes.skillController.itemState[IndexItem] != NetSkillController.state.Ready)
		{
			FailItem(IndexItem);
			return;
		}
		_attributes.skillController.UseItem(IndexItem);
		networkView.RPC("ProxyUseItem", uLink.RPCMode.OthersExceptOwner, IndexItem);
	}
}
