/*
 * Relays target positions for NetSQSummoning over uLink: SetProxyTargetPRC sends the
 * "SetProxyTarget" RPC to every other connection, and on each receiver that RPC passes the
 * positions to NetSQSummoning.SetTargetOnProxy on the same object.
 */
using UnityEngine;
using uLink;

public class NetSummoningWrapper : MonoBehaviour {

    private uLink.NetworkView nv;

    // Use this for initialization
    void Start() {
        // nv is set only in Start, so SetProxyTargetPRC needs Start to have run first.
        nv = GetComponent<uLink.NetworkView>();
    }
    [UnityEngine.RPC]
    public void SetProxyTarget(Vector3 proxyOpponentPosition, Vector3 targetPosition) {
        GetComponent<NetSQSummoning>().SetTargetOnProxy(proxyOpponentPosition, targetPosition);
    }

    public void SetProxyTargetPRC(Vector3 proxyOpponentPosition, Vector3 targetPosition) {
        nv.RPC("SetProxyTarget", uLink.RPCMode.Others, proxyOpponentPosition, targetPosition);
    }
}
