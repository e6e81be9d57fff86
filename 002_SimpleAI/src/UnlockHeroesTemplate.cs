using UnityEngine;

/// <summary>
/// Unlock panel; singleHero switches between unlocking one hero and a group of heroes.
/// </summary>
public class UnlockHeroesTemplate : MonoBehaviour {
	
	public bool singleHero;

	// Use this for initialization
	void Start ()
	{
	}
	
	public void UpdatePrice ()
	{
	}
}
