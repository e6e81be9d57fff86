using UnityEngine;
using System.Collections.Generic;

public class TeamManager : MonoBehaviour
{
	public int nbAbilitiesUsed;
	public List<GameObject> herolist = new List<GameObject>();

	public static GameObject GetTeam(GameObject hero)
	{
		return null;
	}
}
