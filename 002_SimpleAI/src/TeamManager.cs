using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One team of the match: its heroes are the ones AIStats keeps for the team's layer.
/// </summary>
public class TeamManager : MonoBehaviour
{
	public int nbAbilitiesUsed;
	public string teamLayer;
	public List<GameObject> herolist
	{
		get
		{
			AIStats stats = FindObjectOfType<AIStats>();
			return (teamLayer == "BlueSide" ? stats.blueHeros : stats.redHeros).Select(hero => hero.gameObject).ToList();
		}
	}

	public static GameObject GetTeam(GameObject hero)
	{
		foreach(GameObject team in GameManager.instance.TEAMLIST)
			if(team.GetComponent<TeamManager>().herolist.Contains(hero)) return team;
		return null;
	}
}
