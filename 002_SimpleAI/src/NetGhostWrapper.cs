using UnityEngine;

public class NetGhostWrapper : MonoBehaviour {
	
	private uLink.NetworkView nv;
	
	void Start (){
    }
	
	/// <summary>
	/// The opponent arrives as a view ID, while OpponentRPC takes a GameObject.
	/// </summary>
	[RPC]
	public void SetOpponentGhost(uLink.NetworkViewID id){
	}
	
	public void OpponentRPC(GameObject opponent){
	}
}
