using UnityEngine;

/// <summary>
/// Trigger that feeds the opponent and validity values into the unit's PlayMaker FSM.
/// </summary>
public class TriggerControllers : MonoBehaviour {
	
	/// <summary>
	/// A trigger's role comes from this value: attack, view or chase range.
	/// </summary>
	public enum tipo {Attack, View, Chase}
	private PlayMakerFSM behavior;
	
	private int unitLayer;
	private int structureLayer;
	private float timeToQuitChase;
	private float tmpTimeToQuitChase;
	public tipo range;
	private bool bActivated;
	
	private int redStructuresLayer;
	private int blueStructuresLayer;
	private int otherLayer;
	
	private GameObject otherGameObject;
	
	// FSM Var Data
	private HutongGames.PlayMaker.FsmGameObject opponent;
	private HutongGames.PlayMaker.FsmBool isValid;	
	
	private float structureCompensation;
	
	void Update()
	{
	}
	
	void StartMe()
	{
	}

	void FixedUpdate()
	{
	}
	
	/// <summary>
	/// Uses OnTriggerStay rather than OnTriggerEnter so that opponents already inside the range are
	/// found again.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
	}
	
	void OnTriggerExit(Collider other)
	{
	}
}
