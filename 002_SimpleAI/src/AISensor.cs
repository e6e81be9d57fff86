/*
 * Counts, each frame, the friendly and enemy heroes, minions and towers whose colliders stay
 * inside this object's trigger. It hands the totals to the Brain and sets the FSM's isValid flag
 * when any enemy was seen. AwakeCharacter must run first: it resolves the components and the side
 * layers, and until then isValid is null, so both Unity callbacks do nothing. OnTriggerStay fills
 * the team lists and counters during physics, and Update publishes and then zeroes them. Each
 * published count therefore covers the contacts reported since the previous Update.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

public class AISensor : MonoBehaviour 
{
	public void AwakeCharacter()
	{
		brain = GetComponent<Brain>();
		behavior = GetComponent<PlayMakerFSM>();
		isValid = behavior.FsmVariables.GetFsmBool(IS_VALID);
		friendTeam = new List<GameObject>();
		enemyTeam = new List<GameObject>();
		myLayer = gameObject.layer;
		// The side comes from this object's own layer. Anything not on BlueSide or BlueStructures,
		// an unrelated layer included, is treated as red.
		bool blue = myLayer == LayerMask.NameToLayer("BlueSide") || myLayer == LayerMask.NameToLayer("BlueStructures");
		friendUnitLayer = LayerMask.NameToLayer(blue ? "BlueSide" : "RedSide");
		friendStructureLayer = LayerMask.NameToLayer(blue ? "BlueStructures" : "RedStructures");
		enemyUnitLayer = LayerMask.NameToLayer(blue ? "RedSide" : "BlueSide");
		enemyStructureLayer = LayerMask.NameToLayer(blue ? "RedStructures" : "BlueStructures");
	}

	void OnTriggerStay(Collider other)
	{
		if (isValid == null)
		{
			return;
		}
		otherGameObject = other.gameObject;
		otherTag = otherGameObject.tag;
		otherLayer = otherGameObject.layer;
		bool friend = otherLayer == friendUnitLayer || otherLayer == friendStructureLayer;
		if (!friend && otherLayer != enemyUnitLayer && otherLayer != enemyStructureLayer)
		{
			return;
		}
		List<GameObject> team = friend ? friendTeam : enemyTeam;
		// OnTriggerStay fires on every physics step, but each object is counted once per Update
		// cycle. Update clears the lists, which resets this check.
		if (team.Contains(otherGameObject))
		{
			return;
		}
		if (otherTag == TAG_HERO)
		{
			if (friend) totalHeroFriends++; else totalHeroOpponents++;
		}
		else if (otherTag == TAG_MINION)
		{
			if (friend) totalMinionFriends++; else totalMinionOpponents++;
		}
		else if (otherTag == TAG_TOWER)
		{
			if (friend) totalTowerFriends++; else totalTowerOpponents++;
		}
		else
		{
			// An object on a side layer but with some other tag is neither counted nor listed.
			return;
		}
		team.Add(otherGameObject);
	}

	void Update()
	{
		if (isValid == null)
		{
			return;
		}
		brain.heroFriends = totalHeroFriends;
		brain.heroOpponents = totalHeroOpponents;
		brain.minionFriends = totalMinionFriends;
		brain.minionOpponents = totalMinionOpponents;
		brain.towerFriends = totalTowerFriends;
		brain.towerOpponents = totalTowerOpponents;
		// Only enemies decide validity; friends alone leave isValid false.
		isValid.Value = enemyTeam.Count > 0;
		totalHeroFriends = totalHeroOpponents = totalMinionFriends = totalMinionOpponents = totalTowerFriends = totalTowerOpponents = 0;
		friendTeam.Clear();
		enemyTeam.Clear();
	}

	const string TAG_TOWER		= "Tower";
	const string TAG_HERO		= "Hero";
	const string TAG_MINION		= "Minion";
	const string IS_VALID		= "isValid";
	
	private Brain brain;
	private int totalMinionOpponents;
	private int totalMinionFriends;
	private int totalHeroFriends;
	private int totalHeroOpponents;
	private int totalTowerFriends;
	private int totalTowerOpponents;
	public List<GameObject> friendTeam;
	public List<GameObject> enemyTeam;
	private int enemyUnitLayer;
	private int enemyStructureLayer;
	private int friendUnitLayer;
	private int friendStructureLayer;
	private LayerMask myLayer;
	private PlayMakerFSM behavior;
	private AttributesController attributes;
	private GameObject otherGameObject;
	private string otherTag;
	private int otherLayer;
	private	FsmBool	isValid;
}
