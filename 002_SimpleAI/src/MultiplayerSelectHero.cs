using UnityEngine;

public class MultiplayerSelectHero : MonoBehaviour {

    public Rect blackTexture;
    Transform[] bluePlayers;
    Transform[] redPlayers;
    Transform[] bluePlayerEmpty;
    Transform[] redPlayerEmpty;
    Transform[] bluePlayerFilled;
    Transform[] redPlayerFilled;
	
	MultiplayerSetupMatch multiplayerSetupMatch;
	
    
	void Start()
	{
	}

	public void ResetHeroes()
	{
	}
	
	public void RemoveFromHeroSelection(string accountID)
	{
	}
	
	public void AddToHeroSelection(string accountID)
	{
	}
	
	public void UpdateSelectedHero()
	{
	}
}
