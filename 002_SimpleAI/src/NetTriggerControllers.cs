using UnityEngine;
using HutongGames.PlayMaker;

public class NetTriggerControllers : MonoBehaviour
{
	PlayMakerFSM behavior;
	
	int unitLayer;
	int structureLayer;
	
	float timeToQuitChase;
	
	float tmpTimeToQuitChase;
	
	bool bActivated;

	public enum tipo
	{
		Attack,View,Chase
	}
	public tipo range;

	int redStructuresLayer;
	int blueStructuresLayer;
	int otherLayer;
	
	GameObject otherGameObject;
	
	FsmGameObject opponent;
	
	FsmBool isValid;
	

	float structureCompensation;
	
	void Update()
	{
		if(!bActivated) StartMe();
	}
	
	void StartMe()
	{
		behavior = transform.parent.GetComponent<PlayMakerFSM>();
		opponent = behavior.FsmVariables.GetFsmGameObject("Opponent");
		isValid = behavior.FsmVariables.GetFsmBool("isValid");
		redStructuresLayer = LayerMask.NameToLayer("RedStructures");
		blueStructuresLayer = LayerMask.NameToLayer("BlueStructures");
		// The enemy is the other side's units and structures.
		bool isBlue = transform.parent.gameObject.layer == LayerMask.NameToLayer("BlueSide");
		unitLayer = LayerMask.NameToLayer(isBlue ? "RedSide" : "BlueSide");
		structureLayer = isBlue ? redStructuresLayer : blueStructuresLayer;
		timeToQuitChase = 3.0f;
		bActivated = true;
	}
	
	void FixedUpdate ()
    {
		if(uLink.Network.isClient) return;
		if(!bActivated) return;
		if(opponent.Value && opponent.Value.layer != unitLayer && opponent.Value.layer != structureLayer){
			// The opponent died (or left the enemy's layers): look again.
			opponent.Value = null;
			isValid.Value = false;
		}
		if(range != tipo.Chase || !opponent.Value) return;
		// The chase is given up once the opponent has been out of the chase range for its time.
		tmpTimeToQuitChase += Time.deltaTime;
		if(tmpTimeToQuitChase < timeToQuitChase) return;
		tmpTimeToQuitChase = 0;
		opponent.Value = null;
		isValid.Value = false;
		behavior.SendEvent("Idle");
	}
	
	void OnTriggerStay(Collider other)
    {
		if(uLink.Network.isClient) return;
		if(!bActivated) return;
		otherGameObject = other.gameObject;
		otherLayer = otherGameObject.layer;
		if(otherLayer != unitLayer && otherLayer != structureLayer) return;
		if(range == tipo.Chase){
			if(otherGameObject == opponent.Value) tmpTimeToQuitChase = 0;
			return;
		}
		// A structure counts as nearer by its size, so a unit beside it is not preferred wrongly.
		structureCompensation = otherLayer == structureLayer ? other.bounds.extents.x : 0;
		Vector3 me = transform.parent.position;
		if(opponent.Value && Vector3.Distance(me, otherGameObject.transform.position) - structureCompensation > Vector3.Distance(me, opponent.Value.transform.position)) return;
		bool wasEmpty = !opponent.Value;
		opponent.Value = otherGameObject;
		if(range == tipo.View){
			if(wasEmpty) behavior.SendEvent("Chase");
			return;
		}
		// isValid holds while the opponent is inside the attack range.
		if(isValid.Value) return;
		isValid.Value = true;
		behavior.SendEvent("Attack");
	}
	
	void OnTriggerExit(Collider other)
	{
		if(uLink.Network.isClient) return;
		if(!bActivated || other.gameObject != opponent.Value || range != tipo.Attack) return;
		isValid.Value = false;
		behavior.SendEvent("OutOfAttackRange");
	}
}
