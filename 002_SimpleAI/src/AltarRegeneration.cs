/*
 * Heals units of the altar's side by effectHP every effectFrequency seconds while they stand in
 * its trigger. OnTriggerEnter lists a unit only if it is on that side's layer, has an
 * AttributesController and is not yet listed; OnTriggerExit unlists it. FixedUpdate accumulates
 * time only while Update has seen a non-empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AltarRegeneration : MonoBehaviour {

	public enum AltarSide {
		Blue,
		Red
	}

	void Start () {
		layer = altarTeam == AltarSide.Blue ? "BlueSide" : "RedSide";
		team = new List<GameObject>();
	}

	private string				layer;
	private List<GameObject>	team;
	private float				effectFrequencyTimer;
	public	float				effectFrequency;
	public	int					effectHP;	
	private float				radius;
	private LaneWaypointController	laneA;
	private LaneWaypointController	laneB;
	public	AltarSide			altarTeam;
	private bool				doFixedUpdate;
	private GameObject			toRemove;

	public void SkillPass1()
	{
		foreach(GameObject unit in team){
			// A listed unit that is no longer on the side layer is dropped rather than healed;
			// death, for instance, moves a unit to the Dead layer.
			if(unit.layer != LayerMask.NameToLayer(layer)) toRemove = unit;
			else unit.GetComponent<AttributesController>().SetCurrentHealth(effectHP, true);
		}
		team.Remove(toRemove);
		toRemove = null;
	}

	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.layer == LayerMask.NameToLayer(layer) && col.GetComponent<AttributesController>() && !team.Contains(col.gameObject)) team.Add(col.gameObject);
	}

	void OnTriggerExit (Collider col)
	{
		team.Remove(col.gameObject);
	}

	void Update ()
	{
		doFixedUpdate = team.Count > 0;
	}

	void FixedUpdate ()
	{
		if(!doFixedUpdate) return;
		effectFrequencyTimer += Time.deltaTime;
		if(effectFrequencyTimer < effectFrequency) return;
		effectFrequencyTimer = 0;
		SkillPass1();
	}
}
