/*
 * Relays map pings between players. A client sends a position and its player index to the server.
 * The server finds the sender and any non-minion unit within one unit of the point, then sends
 * each network player on the sender's side a plain, hero or structure ping. Each client shows the
 * ping on the ping object for that player index.
 */
using UnityEngine;

public class PingManager : uLink.MonoBehaviour {
	
	public PingObject[] pingObjects;
	
	public void ShowPing(Vector3 pos, int playerIndex)
    {
		networkView.RPC("ShowPingServer", uLink.RPCMode.Server, pos, (short)playerIndex);
	}
	
	[RPC]
	private void ShowPingServer(Vector3 newPosition, short playerIndex)
    {
		Object[] units = FindObjectsOfType(typeof(NetAttributesController));
		NetAttributesController sender = null, pinged = null;
		foreach (NetAttributesController unit in units)
			if (unit.isNetworkPlayer && unit.matchIndex == playerIndex) sender = unit;
		// When several units are in the sphere, the last one found is the one pinged.
		foreach (Collider hit in Physics.OverlapSphere(newPosition, 1))
			if (hit.GetComponent<NetAttributesController>() && hit.GetComponent<NetAttributesController>().characterType != NetAttributesController.CharacterType.Minion)
				pinged = hit.GetComponent<NetAttributesController>();
		foreach (NetAttributesController ally in units)
		{
			if (sender == null || !ally.isNetworkPlayer || ally.myLayer != sender.myLayer) continue;
			if (pinged == null)
				networkView.RPC("ShowPingClient", ally.networkView.owner, newPosition, playerIndex);
			else if (pinged.characterType == NetAttributesController.CharacterType.Hero)
				networkView.RPC("ShowPingClientHero", ally.networkView.owner, newPosition, playerIndex, (short)pinged.matchIndex);
			else
				networkView.RPC("ShowPingClientStructure", ally.networkView.owner, newPosition, playerIndex);
		}
	}
	
	
	[RPC]
	private void ShowPingClient(Vector3 newPosition, short playerIndex)
    {
		pingObjects[playerIndex].ShowPing(newPosition);
	}

    [RPC]
    private void ShowPingClientHero(Vector3 newPosition, short playerIndex, short HeroIndex)
    {
		// The hero is found again on the client by its match index, so the ping can follow it.
		foreach (NetAttributesController hero in FindObjectsOfType(typeof(NetAttributesController)))
			if (hero.characterType == NetAttributesController.CharacterType.Hero && hero.matchIndex == HeroIndex)
				pingObjects[playerIndex].ShowPingHero(hero.transform);
    }


    [RPC]
    private void ShowPingClientStructure(Vector3 newPosition, short playerIndex)
    {
		pingObjects[playerIndex].ShowPingStructure(newPosition);
    }
}
