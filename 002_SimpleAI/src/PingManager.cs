using UnityEngine;

public class PingManager : uLink.MonoBehaviour {
	
	public PingObject[] pingObjects;
	
	public void ShowPing(Vector3 pos, int playerIndex)
    {
	}
	
	[RPC]
	private void ShowPingServer(Vector3 newPosition, short playerIndex)
    {
	}
	
	
	[RPC]
	private void ShowPingClient(Vector3 newPosition, short playerIndex)
    {
	}

    [RPC]
    private void ShowPingClientHero(Vector3 newPosition, short playerIndex, short HeroIndex)
    {
    }


    [RPC]
    private void ShowPingClientStructure(Vector3 newPosition, short playerIndex)
    {
    }
}
