/*
 * Holds one map's settings as filled from the map XML by MapInformation. LoadMap copies them into
 * MapInfoLoader's static fields, then asks SetUpMatch to set up the match. Field names double as
 * XML attribute names, so renaming a field changes which attribute fills it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from UnityEngine.Object and is created with new, not added as a component, so it has no
/// GameObject of its own.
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
    /// Filled from hero child nodes rather than from attributes; LoadMap hands this same list
    /// instance to MapInfoLoader.
    /// </summary>
    public List<HeroConfig> enemyHeroes;
    
    /// <summary>
    /// The objective texts and their Big variants end up in MapInfoLoader's secondaryDescription
    /// and secondaryBigDescription fields.
    /// </summary>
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
	
	/// <summary>
	/// Set by MapSelectionTemplate.SetMap; LoadMap reads its fullVersionButton flag before anything
	/// else.
	/// </summary>
	public MapSelectionTemplate card;
	public int listIndex;
	
	/// <summary>
	/// Checks run in order. A premium card starts the full-version purchase, with the callback sent
	/// to the card's parent, and returns. A locked map does nothing. Only an unlocked regular map
	/// publishes its settings and starts the match setup.
	/// </summary>
	public void LoadMap()
	{
		if (card.fullVersionButton)
		{
			((Etcetera)FindObjectOfType(typeof(Etcetera))).Purchase("FullVersion", card.transform.parent.gameObject, "FullVersionBought");
			return;
		}
		if (isLocked)
			return;

		MapInfoLoader.hint = hint;
		MapInfoLoader.victoryBonus = victoryBonus;
		MapInfoLoader.isQuickMatch = isQuickMatch;
		MapInfoLoader.stageName = stageName;
		MapInfoLoader.unityMap = unityMap;
		MapInfoLoader.matchTime = matchTime;
		MapInfoLoader.id = id;
		MapInfoLoader.illumination = illumination;
		MapInfoLoader.primaryObjective = primaryObjective;
		MapInfoLoader.secondaryObjectiveOne = secondaryObjective1;
		MapInfoLoader.secondaryObjectiveTwo = secondaryObjective2;
		MapInfoLoader.enemyHeroNameObjective = enemyHeroNameObjective;
		MapInfoLoader.killsHeroQuantityObjective = killsHeroQuantityObjective;
		MapInfoLoader.killsSpreeQuantityObjective = killsSpreeQuantityObjective;
		MapInfoLoader.dominanceObjective = dominanceObjective;
		MapInfoLoader.enemyHeroes = enemyHeroes;
		MapInfoLoader.secondaryDescription1 = objective1;
		MapInfoLoader.secondaryDescription2 = objective2;
		MapInfoLoader.secondaryBigDescription1 = objective1Big;
		MapInfoLoader.secondaryBigDescription2 = objective2Big;
		MapInfoLoader.sourceLevel = sourceLevel;
		MapInfoLoader.towerLevel = towerLevel;
		MapInfoLoader.minionLevel = minionLevel;
		MapInfoLoader.enemySourceLevel = enemySourceLevel;
		MapInfoLoader.enemyTowerLevel = enemyTowerLevel;
		MapInfoLoader.enemyMinionLevel = enemyMinionLevel;
		MapInfoLoader.enemyLevelUpTimeSource = enemyLevelUpTimeSource;
		MapInfoLoader.enemyLevelUpTimeTower = enemyLevelUpTimeTower;
		MapInfoLoader.enemyLevelUpTimeMinion = enemyLevelUpTimeMinion;
		MapInfoLoader.enemyLevelUpTimeHeroes = enemyLevelUpTimeHeroes;

		((SetUpMatch)FindObjectOfType(typeof(SetUpMatch))).SetupMatch();
	}
}
