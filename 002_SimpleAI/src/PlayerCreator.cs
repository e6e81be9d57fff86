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
	}
	
	[RPC] 
	private void AllCharSpawned()
	{
	}
	
	void Update()
	{
	}
	
//---------------------------RPCs------------------------
	
	[RPC]
	private void SetChaseOpponent(uLink.NetworkViewID id)
	{
	}
	
	/// <summary>
	/// Only X and Z cross the network here, and no height is part of this RPC.
	/// </summary>
	[RPC]	
	private void SetChase(float posX, float PosZ)
	{
	}
	
	[RPC]
	private void SetChaseTargetFromClient(uLink.NetworkViewID id)
	{
	}
	
	[RPC]
	private void SetTarget(uLink.NetworkViewID id)
	{
    }
	
	[RPC]
	private void SetOpponent(uLink.NetworkViewID nvView)
	{
	}
	
	[RPC]
	private void TryUseSkill(int IndexSkill)
	{
	}
	
	[RPC]
	private void FailSkill(int index)
	{
	}
	
	[RPC]
	private void FailItem(int index)
	{
	}
	
	[RPC]
	private void TryUseItem(int IndexItem)
	{	
	}
}
