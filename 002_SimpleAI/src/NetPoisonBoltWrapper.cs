/*
 * Relays an ammunition target to other peers: SetTargetRPC sends the target's view ID, and
 * SetTargetOnClient turns it back into a transform for NetAmmunition.
 */
using UnityEngine;

public class NetPoisonBoltWrapper : MonoBehaviour
{
	private uLink.NetworkView nv;

	public NetPoisonBoltWrapper()
	{
	}

	private void Start()
	{
		nv = GetComponent<uLink.NetworkView>();
	}

	[RPC]
	public void SetTargetOnClient(uLink.NetworkViewID id)
	{
		GetComponent<NetAmmunition>().target = uLink.NetworkView.Find(id).transform;
	}

	public void SetTargetRPC(GameObject target)
	{
		nv.RPC("SetTargetOnClient", uLink.RPCMode.Others, uLink.NetworkView.Get(target).viewID);
	}
}
