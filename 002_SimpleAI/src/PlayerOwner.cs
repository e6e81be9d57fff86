/*
 * Runs on the owning player's copy of the hero. It reads the name, team and skin from the
 * instantiation data and hands the object to the input controller. It then handles the server's
 * replies: the match start notice, target lookups, and skill or item failures.
 */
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
		_attributes = GetComponent<NetAttributesController>();
		_attributes.isPlayer = true;
		_attributes.isNetworkPlayer = true;
		_attributes.userName = info.networkView.initialData.ReadString();
		_attributes.SetLayers(info.networkView.initialData.ReadString() + "Side");
		_attributes.skinIndex = info.networkView.initialData.ReadInt32();
		SendMessage("StartMe", SendMessageOptions.DontRequireReceiver);
		if (NetInputController.instance != null)
			NetInputController.instance.SetObject(gameObject, _attributes.Wrapper);
	}
	
	[RPC]
	private void CanStartMatch()
	{
		allPlayers = true;
		Debug.Log(_attributes.userName + ": all players are in, the match starts");
		if (MultiPlayerStoreManager.instance != null)
			MultiPlayerStoreManager.instance.StartStore();
	}
	
	[RPC]
	private void SetTarget(string targetName, Vector3 targetPos)
	{
		_attributes.target = null;
		// Picks the scene object with the given name that is nearest the position sent by the
		// server. With two same-named objects at distances 3 and 1, the one at distance 1 wins.
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
			if (go.name == targetName && (_attributes.target == null || (go.transform.position - targetPos).sqrMagnitude < (_attributes.target.transform.position - targetPos).sqrMagnitude))
				_attributes.target = go;
	}
	
	[RPC]
	private void FailSkill(int i)
	{
		// Empty slots are skipped, so a failure for an unset index does nothing.
		if (_attributes.skillController.skill[i])
			_attributes.skillController.skill[i].GetComponent<NetSkillWrapper>().FailSkillClient();
	}
    
    [RPC]
	private void FailItem(int i)
	{
		if (_attributes.skillController.items[i])
			_attributes.skillController.items[i].GetComponent<NetSkillWrapper>().FailSkillClient();
	}
}
