/*
 * Drives the player hero's attack range on the server through the hero graph's Opponent and
 * isValid variables. On each physics step it checks the current opponent. If the opponent has left
 * the enemy unit and structure layers, the nearest enemy inside the collider's radius becomes the
 * next one, or Idle is sent when there is none. If the opponent is out of range, OutOfAttackRange
 * is sent once, and the chase is dropped after timeToQuitChase seconds. OnTriggerStay resets that
 * timer and sends OnPlayerAttackRange when the opponent comes back into range. Setup runs on the
 * first server physics step.
 */
using UnityEngine;

public class NetTriggerPlayer : uLink.MonoBehaviour
{
	const string OPPONENT = "Opponent";
	
	const string ATTACK = "Attack";
	const string IDLE = "Idle";
	const string CHASE = "Chase";
	const string IS_VALID = "isValid";
	const string ON_PLAYER_ATTACK_RANGE = "OnPlayerAttackRange";
	const string OUT_OF_RANGE = "OutOfAttackRange";
	
	PlayMakerFSM behavior;
	
	int unitLayer;
	int structureLayer;
	
	public float timeToQuitChase;
	public float tmpTimeToQuitChase;
	public enum tipo
	{
		Attack
	}
	public tipo range;
	
	SphereCollider _collider;
	int redSideLayer;
	int blueSideLayer;
	int redStructuresLayer;
	int blueStructuresLayer;

	Transform opponentFeedback;
	GameObject otherGameObject;
	
	int otherLayer;
	
	float distance;
	
	GameObject nextTarget;
	
	Collider[] objectsAroundMe;
	
	GameObject colGO;
	
	float tmpDist;
	
	NetAttributesController attributes;
	
	Transform myParent;
	
	float structureCompensation;

	void StartLayer (){
		myParent = transform.parent;
		attributes = myParent.GetComponent<NetAttributesController>();
		behavior = myParent.GetComponent<PlayMakerFSM>();
		_collider = GetComponent<SphereCollider>();
		redSideLayer = LayerMask.NameToLayer("RedSide");
		blueSideLayer = LayerMask.NameToLayer("BlueSide");
		redStructuresLayer = LayerMask.NameToLayer("RedStructures");
		blueStructuresLayer = LayerMask.NameToLayer("BlueStructures");
		// The enemy is the other side's units and structures.
		bool isBlue = myParent.gameObject.layer == blueSideLayer;
		unitLayer = isBlue ? redSideLayer : blueSideLayer;
		structureLayer = isBlue ? redStructuresLayer : blueStructuresLayer;
	}

	void FixedUpdate ()
    {
		if(uLink.Network.isClient) return;
		if(!behavior) StartLayer();
		colGO = behavior.FsmVariables.GetFsmGameObject(OPPONENT).Value;
		if(!colGO) return;
		otherLayer = colGO.layer;
		if(otherLayer != unitLayer && otherLayer != structureLayer){
			// The opponent died: the nearest enemy left inside the range is the next one.
			nextTarget = null;
			distance = Mathf.Infinity;
			// Only enemy units and structures inside the trigger's radius around the hero are
			// searched.
			objectsAroundMe = Physics.OverlapSphere(myParent.position, _collider.radius, (1 << unitLayer) | (1 << structureLayer));
			foreach(Collider col in objectsAroundMe){
				tmpDist = Vector3.Distance(myParent.position, col.transform.position);
				if(tmpDist < distance){
					distance = tmpDist;
					nextTarget = col.gameObject;
				}
			}
			behavior.FsmVariables.GetFsmGameObject(OPPONENT).Value = nextTarget;
			// isValid is true only when a next opponent was found.
			behavior.FsmVariables.GetFsmBool(IS_VALID).Value = nextTarget;
			SetNetFeedback(nextTarget);
			behavior.SendEvent(nextTarget ? ATTACK : IDLE);
			return;
		}
		// A structure's half-width is taken off its distance. For example, radius 3 and a building
		// centre 4 away with extent 1.5 give 2.5, which is in range.
		structureCompensation = otherLayer == structureLayer ? colGO.GetComponent<Collider>().bounds.extents.x : 0;
		if(Vector3.Distance(myParent.position, colGO.transform.position) - structureCompensation <= _collider.radius) return;
		// OutOfAttackRange is sent only on the change from valid to not valid.
		if(behavior.FsmVariables.GetFsmBool(IS_VALID).Value){
			behavior.FsmVariables.GetFsmBool(IS_VALID).Value = false;
			behavior.SendEvent(OUT_OF_RANGE);
		}
		// Out of range the hero chases, and gives up after its time.
		tmpTimeToQuitChase += Time.deltaTime;
		if(tmpTimeToQuitChase < timeToQuitChase) return;
		tmpTimeToQuitChase = 0;
		behavior.FsmVariables.GetFsmGameObject(OPPONENT).Value = null;
		behavior.SendEvent(IDLE);
	}
	
	public void SetNetFeedback(GameObject opp){
		attributes.netOpponent = opp;
		// Opponent feedback is shown only when there is an opponent.
		if(opp) attributes.SetOpponentFeedback();
	}
	
	void OnTriggerStay(Collider other)
    {
		if(uLink.Network.isClient) return;
		if(!behavior || other.gameObject != behavior.FsmVariables.GetFsmGameObject(OPPONENT).Value) return;
		tmpTimeToQuitChase = 0;
		// OnPlayerAttackRange is sent only on the change to valid.
		if(behavior.FsmVariables.GetFsmBool(IS_VALID).Value) return;
		behavior.FsmVariables.GetFsmBool(IS_VALID).Value = true;
		behavior.SendEvent(ON_PLAYER_ATTACK_RANGE);
	}
}
