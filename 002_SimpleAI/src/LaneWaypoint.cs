using UnityEngine;

// ReSharper disable once CheckNamespace
public class LaneWaypoint : MonoBehaviour
{
    /// <summary>
    /// These names are compared as exact, case-sensitive strings. They must match the FSM state and
    /// event names and the project's tags character for character.
    /// </summary>
    private const string ATTACK = "Attack";
    private const string DEAD = "Dead";
    private const string CHASE = "Chase";
    private const string TARGET = "target";
    private const string FIND_MINIONS = "Find Minions";
    private const string FLEE = "Flee";
    private const string TAG_MINION = "Minion";
    private const string TAG_HERO = "Hero";

	int blueLayer;
	int redLayer;
		
	GameObject nexusBlue;
	GameObject nexusRed;
	
	public int indexRed;
	public int indexBlue;	
	
	GameObject[] blueWaypoints;
	GameObject[] redWaypoints;
	
	public int laneNumber;
	
	public bool isTower;
	
	PlayMakerFSM behavior;
	
	AttributesController attributesController;
	Brain brain;
	
	int otherLayer;
	AIStats aiStats;
	
	GameObject altarRed;
	GameObject altarBlue;

	void Start()
	{

	}
	
	void OnTriggerStay(Collider other)
	{
	}
}
