using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Heals allies of one side (altarTeam) that stand inside the trigger, every effectFrequency
/// seconds, by effectHP.
/// </summary>
public class NetAltarRegeneration : MonoBehaviour 
{
	public enum AltarSide { Blue, Red };
	string layer;
	
	/// <summary>
	/// Units currently inside the trigger; OnTriggerEnter and OnTriggerExit keep it in step.
	/// </summary>
	List<GameObject> team = new List<GameObject> {};
	float effectFrequencyTimer = 0;
	public float effectFrequency;
	public int effectHP;
	
	float radius = 5;
	
	NetLaneWaypointController laneA;
	NetLaneWaypointController laneB;

	
	public AltarSide altarTeam;
	
	bool doFixedUpdate;
	
	/// <summary>
	/// Holds a unit queued for removal so the team list is not changed while it is being walked.
	/// </summary>
	GameObject toRemove;
	
	void Start()
	{
	}
	
	public void SkillPass1(){
	}
	
	void OnTriggerEnter(Collider col)
	{
	}
	
	void OnTriggerExit(Collider col)
	{
	}
	
	void Update () 
	{
	}
	
	void FixedUpdate()
	{
	}
}
