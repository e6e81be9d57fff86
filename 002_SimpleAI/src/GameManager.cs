using UnityEngine;

/// <summary>
/// The match's teams (a TeamManager each) and the player's hero, the AttributesController marked isPlayer.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public GameObject[] TEAMLIST = new GameObject[0];
	public GameObject HERO
	{
		get
		{
			foreach(AttributesController hero in FindObjectsOfType<AttributesController>())
				if(hero.isPlayer) return hero.gameObject;
			return null;
		}
	}

	void Awake()
	{
		instance = this;
	}
}
