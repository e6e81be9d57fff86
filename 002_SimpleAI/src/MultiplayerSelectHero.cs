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
		multiplayerSetupMatch = (MultiplayerSetupMatch)FindObjectOfType(typeof(MultiplayerSetupMatch));
	}

	public void ResetHeroes()
	{
		UpdateSelectedHero();
	}
	
	public void RemoveFromHeroSelection(string accountID)
	{
		UpdateSelectedHero();
	}
	
	public void AddToHeroSelection(string accountID)
	{
		UpdateSelectedHero();
	}
	
	public void UpdateSelectedHero()
	{
		if (multiplayerSetupMatch == null || bluePlayers == null)
			return;
		foreach (Transform[] slots in new[] { bluePlayerFilled, redPlayerFilled, bluePlayerEmpty, redPlayerEmpty })
			foreach (Transform slot in slots)
				slot.gameObject.SetActive(slots == bluePlayerEmpty || slots == redPlayerEmpty);
		foreach (PlayerData player in multiplayerSetupMatch.playersDataDict.Values)
		{
			bool blue = player.TeamColor == PlayerData.TEAM_COLOR.BLUE;
			if (player.MyHeroStats == null || player.TeamColor == PlayerData.TEAM_COLOR.NONE)
				continue;
			(blue ? bluePlayerFilled : redPlayerFilled)[player.MyIndexTeam].gameObject.SetActive(true);
			(blue ? bluePlayerEmpty : redPlayerEmpty)[player.MyIndexTeam].gameObject.SetActive(false);
		}
	}
}
