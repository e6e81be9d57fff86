using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This derives from UnityEngine.Object rather than MonoBehaviour, so it is never a component on a
/// GameObject.
/// </summary>
public class MapsAttributesController : Object
{
	public string hint;
    public int victoryBonus;
    public bool isQuickMatch;
    public string stageName;
    public string unityMap;
    public int matchTime;
	public int id;
    public MapInfoLoader.IluminationKind illumination;
    public MapInfoLoader.PrimaryObjective primaryObjective;
    public MapInfoLoader.SecondaryObjective secondaryObjective1;
    public MapInfoLoader.SecondaryObjective secondaryObjective2;
    public string enemyHeroNameObjective;
    public int killsHeroQuantityObjective;
    public int killsSpreeQuantityObjective;
    public int dominanceObjective;

    /// <summary>
    /// This is null until assigned, unlike in a freshly built list.
    /// </summary>
    public List<HeroConfig> enemyHeroes;
    
    public string objective1;
	public string objective2;
	
	public string objective1Big;
	public string objective2Big;
	
	public int sourceLevel;
    public int towerLevel;
    public int minionLevel;
    
    public int enemySourceLevel;
    public int enemyTowerLevel;
    public int enemyMinionLevel;
    public int enemyLevelUpTimeSource;
    public int enemyLevelUpTimeTower;
    public int enemyLevelUpTimeMinion;
    public int enemyLevelUpTimeHeroes;
	
	
	public bool isUnlockable;

	public bool isLocked;
	
	public MapSelectionTemplate card;
	public int listIndex;
	
	public void LoadMap()
	{
	}
}
