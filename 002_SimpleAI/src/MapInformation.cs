using System.Xml;
using UnityEngine;

public class MapInformation : MonoBehaviour {
	bool firstSecondary;
	MapInfoLoader.SecondaryObjective tempSecondaryObj;

	HeroConfig tempHero;
	bool hasSkills;
    
    SetUpMatch setupMatchGO;

    public GameObject mapTemplate;
	public GameObject lastItem;

    public TextAsset mapsFile;
    public TextAsset mapsPremiumFile;
	
	XmlDocument xmlDocument;
	
	void Awake()
	{
    }

    void FullVersionBought()
    {
    }
}
