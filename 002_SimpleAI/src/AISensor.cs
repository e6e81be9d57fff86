using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

/// <summary>
/// Counts friendly and hostile heroes, minions and towers inside this trigger and sorts them into
/// the two team lists.
/// </summary>
public class AISensor : MonoBehaviour 
{
	private void AwakeCharacter()
	{
	}

	/// <summary>
	/// Unity calls this every physics step for each collider staying inside the trigger, and only
	/// if one of the two objects has a Rigidbody.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Compared against GameObject tags as plain strings; renaming a tag in the editor breaks the
	/// match without any compile error.
	/// </summary>
	const string TAG_TOWER		= "Tower";
	const string TAG_HERO		= "Hero";
	const string TAG_MINION		= "Minion";
	/// <summary>
	/// Name of a PlayMaker FSM bool variable; it must match the name in the FSM exactly.
	/// </summary>
	const string IS_VALID		= "isValid";
	
	private Brain brain;
	private int totalMinionOpponents;
	private int totalMinionFriends;
	private int totalHeroFriends;
	private int totalHeroOpponents;
	private int totalTowerFriends;
	private int totalTowerOpponents;
	/// <summary>
	/// Public, so Unity serializes these lists and other scripts can read and change them.
	/// </summary>
	public List<GameObject> friendTeam;
	public List<GameObject> enemyTeam;
	/// <summary>
	/// Unity layer indices, 0 to 31.
	/// </summary>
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
