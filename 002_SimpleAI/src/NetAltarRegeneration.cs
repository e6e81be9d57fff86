/*
 * Heals the altar's own side. Units of that side that enter the trigger are tracked, and on the
 * server every effectFrequency seconds each tracked unit gets effectHP health with no aggressor.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetAltarRegeneration : MonoBehaviour 
{
	public enum AltarSide { Blue, Red };
	string layer;
	
	List<GameObject> team = new List<GameObject> {};
	float effectFrequencyTimer = 0;
	public float effectFrequency;
	public int effectHP;
	
	float radius = 5;
	
	NetLaneWaypointController laneA;
	NetLaneWaypointController laneB;

	
	public AltarSide altarTeam;
	
	bool doFixedUpdate;
	
	GameObject toRemove;
	
	void Start()
	{
		layer = altarTeam == AltarSide.Blue ? "BlueSide" : "RedSide";
	}
	
	/// <summary>
	/// A tracked unit whose layer no longer matches, such as a dead one, is dropped. Removal
	/// happens after the loop, so only the last such unit found in a pass is removed.
	/// </summary>
	public void SkillPass1(){
		foreach(GameObject unit in team){
			if(unit.layer != LayerMask.NameToLayer(layer)) toRemove = unit;
			else unit.GetComponent<NetAttributesController>().SetCurrentHealth(effectHP, -1, true, false);
		}
		team.Remove(toRemove);
		toRemove = null;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.layer == LayerMask.NameToLayer(layer) && col.GetComponent<NetAttributesController>() && !team.Contains(col.gameObject)) team.Add(col.gameObject);
	}
	
	void OnTriggerExit(Collider col)
	{
		team.Remove(col.gameObject);
	}
	
	void Update () 
	{
		// Clients never heal, and the server skips the timer while nobody is inside.
		doFixedUpdate = !uLink.Network.isClient && team.Count > 0;
	}
	
	void FixedUpdate()
	{
		if(!doFixedUpdate) return;
		effectFrequencyTimer += Time.deltaTime;
		if(effectFrequencyTimer < effectFrequency) return;
		effectFrequencyTimer = 0;
		SkillPass1();
	}
}
