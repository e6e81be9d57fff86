using UnityEngine;
using System.Collections.Generic;

public class AltarRegeneration : MonoBehaviour {

	/// <summary>
	/// Serialized as ints, so Blue must stay 0 and Red 1 for existing scenes.
	/// </summary>
	public enum AltarSide {
		Blue,
		Red
	}

	void Start () {
	}

	private string				layer;
	private List<GameObject>	team;
	private float				effectFrequencyTimer;
	/// <summary>
	/// Inspector settings: seconds between applications and HP per application.
	/// effectFrequencyTimer counts toward effectFrequency.
	/// </summary>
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
	}

	/// <summary>
	/// Enter and Exit need a trigger collider and a Rigidbody on one side, or Unity never calls
	/// them.
	/// </summary>
	void OnTriggerEnter (Collider col)
	{
	}

	void OnTriggerExit (Collider col)
	{
	}

	void Update ()
	{
	}

	/// <summary>
	/// FixedUpdate runs on the physics timestep, which can be zero, one or several times per
	/// rendered frame.
	/// </summary>
	void FixedUpdate ()
	{
	}
}
