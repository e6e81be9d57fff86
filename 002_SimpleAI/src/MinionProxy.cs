/*
 * Lets the network change a minion's layer and FSM. SetLayer applies a named layer, and
 * RefreshLayer restores the layer recorded at instantiation. FSMEvent fires the PlayMaker event
 * found at the given index.
 */
using UnityEngine;

using LegendaryMath;
using Tools;

public class MinionProxy : MonoBehaviour
{
	private int minionSide = -1;
	
	void uLink_OnNetworkInstantiate(uLink.NetworkMessageInfo info)
	{
		minionSide = gameObject.layer;
	}
	
	//Set layer mask to player
	[RPC]
	void SetLayer(string layer)
	{
		gameObject.layer = LayerMask.NameToLayer(layer);
	}
	
    //Create FSMEvent SetPlayerRef
	[RPC]
	void FSMEvent(byte eventName)
	{
		PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
		fsm.SendEvent(fsm.FsmEvents[eventName].Name);
	}
	
	[RPC]
	void RefreshLayer()
	{
		gameObject.layer = minionSide;
	}
}
