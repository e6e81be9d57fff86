/*
 * Syncs a NetSkill's opponent across peers. OpponentRPC sends the opponent's view ID to the
 * others, where SetOpponentGhost resolves it back to a GameObject. Start must run first.
 */
using UnityEngine;

public class NetGhostWrapper : MonoBehaviour {
	
	private uLink.NetworkView nv;
	
	void Start (){
		nv = GetComponent<uLink.NetworkView>();
    }
	
	[RPC]
	public void SetOpponentGhost(uLink.NetworkViewID id){
		GetComponent<NetSkill>().opponent = uLink.NetworkView.Find(id).gameObject;
	}
	
	public void OpponentRPC(GameObject opponent){
		nv.RPC("SetOpponentGhost", uLink.RPCMode.Others, uLink.NetworkView.Get(opponent).viewID);
	}
}
