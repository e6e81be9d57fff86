using UnityEngine;

using LegendaryMath;
using Tools;

/// <summary>
/// FSMEvent takes a byte, so events are addressed by an index from 0 to 255, not by name.
/// </summary>
public class MinionProxy : MonoBehaviour
{
	private int minionSide = -1;
	
	void uLink_OnNetworkInstantiate(uLink.NetworkMessageInfo info)
	{
	}
	
	//Set layer mask to player
	[RPC]
	void SetLayer(string layer)
	{
	}
	
    //Create FSMEvent SetPlayerRef
	[RPC]
	void FSMEvent(byte eventName)
	{
	}
	
	[RPC]
	void RefreshLayer()
	{
	}
}
