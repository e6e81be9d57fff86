/*
 * Builds the map selection list in Awake from two XML assets. Each maps/map node becomes a
 * MapsAttributesController whose fields are set by reflection from the node's attributes, and its
 * hero children become enemy HeroConfig entries. A card is then instantiated from mapTemplate
 * under this object. Cards from the premium file are flagged for the full-version purchase, and
 * FullVersionBought unlocks them afterwards.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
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
		int listIndex = 0;
		foreach (TextAsset file in new TextAsset[] { mapsFile, mapsPremiumFile })
		{
			xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(file.text);
			foreach (XmlNode node in xmlDocument.SelectNodes("maps/map"))
			{
				MapsAttributesController map = new MapsAttributesController();
				foreach (XmlAttribute attribute in node.Attributes)
				{
					// Each attribute name must match a public field of MapsAttributesController
					// exactly; for any other name GetField returns null and SetValue then throws.
					FieldInfo field = typeof(MapsAttributesController).GetField(attribute.Name);
					// Enums are parsed by member name and other types converted with the invariant
					// culture, so a value such as 1.5 reads the same on every device locale.
					field.SetValue(map, field.FieldType.IsEnum ? System.Enum.Parse(field.FieldType, attribute.Value)
						: System.Convert.ChangeType(attribute.Value, field.FieldType, CultureInfo.InvariantCulture));
				}
				map.enemyHeroes = new List<HeroConfig>();
				foreach (XmlNode hero in node.SelectNodes("hero"))
				{
					tempHero = new HeroConfig(hero.Attributes["id"].Value, int.Parse(hero.Attributes["level"].Value), int.Parse(hero.Attributes["skinID"].Value), null, null);
					XmlNodeList skills = hero.SelectNodes("skill");
					hasSkills = skills.Count > 0;
					if (hasSkills)
					{
						tempHero.newSkills = new HeroConfig.SKILL_REPLACE[skills.Count];
						for (int i = 0; i < skills.Count; i++)
							tempHero.newSkills[i] = new HeroConfig.SKILL_REPLACE(int.Parse(skills[i].Attributes["index"].Value), skills[i].Attributes["prefabName"].Value);
					}
					map.enemyHeroes.Add(tempHero);
				}
				// listIndex keeps counting across both files, so premium maps continue the
				// numbering; e.g. after 4 regular maps the first premium map gets 4.
				map.listIndex = listIndex++;

				lastItem = (GameObject)Instantiate(mapTemplate);
				lastItem.transform.parent = transform;
				MapSelectionTemplate card = lastItem.GetComponent<MapSelectionTemplate>();
				//Premium maps stay locked behind the full version
				card.fullVersionButton = file == mapsPremiumFile;
				// fullVersionButton must be set before SetMap, because SetMap folds it into
				// isLocked.
				card.SetMap(map);
			}
		}
    }

    /// <summary>
    /// Called by name as the purchase callback that LoadMap sends to this object, the parent of
    /// every card.
    /// </summary>
    void FullVersionBought()
    {
		foreach (MapSelectionTemplate card in GetComponentsInChildren<MapSelectionTemplate>())
			if (card.fullVersionButton)
			{
				card.fullVersionButton = false;
				card.isLocked = false;
				card.locked.gameObject.SetActive(false);
			}
    }
}
