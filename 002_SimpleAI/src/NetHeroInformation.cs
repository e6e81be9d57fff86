/*
 * Creates one child from heroTemplate for each HeroType up to Soultaker and names it after that
 * type; lastItem ends on the final one.
 */
using UnityEngine;

public class NetHeroInformation : MonoBehaviour
{

	public GameObject heroTemplate;

	void Awake() 
	{
		for(int i = 0; i <= (int)HeroType.Soultaker; i++){
			lastItem = (GameObject)Instantiate(heroTemplate);
			lastItem.name = ((HeroType)i).ToString();
			lastItem.transform.parent = transform;
		}
	}
	public GameObject lastItem;

}
