/*
 * Manages the player hero's attack trigger through the hero's PlayMaker FSM. FixedUpdate reads the
 * Opponent variable. If the opponent has left the enemy layers, it picks the nearest enemy within
 * the trigger radius, or idles when there is none. If the opponent is beyond the radius, it clears
 * isValid, sends OutOfAttackRange, and gives up after timeToQuitChase. OnTriggerStay resets that
 * chase timer while the opponent is inside, and raises isValid with OnPlayerAttackRange.
 */
using UnityEngine;

public class TriggerPlayer : MonoBehaviour {

	public enum tipo {Attack}
	private const string OPPONENT = "Opponent";
	private const string ATTACK = "Attack";
	private const string IDLE = "Idle";
	private const string CHASE = "Chase";
	private const string IS_VALID = "isValid";
	private const string ON_PLAYER_ATTACK_RANGE = "OnPlayerAttackRange";
	private const string OUT_OF_RANGE = "OutOfAttackRange";
	
	
	private PlayMakerFSM behavior;
	
	private int unitLayer;
	private int structureLayer;
	public float timeToQuitChase;
	public float tmpTimeToQuitChase;
	private SphereCollider _collider;
	private int redSideLayer;
	private int blueSideLayer;
	private int redStructuresLayer;
	private int blueStructuresLayer;
	private Transform opponentFeedback;
	
	private GameObject otherGameObject;
	private int otherLayer;
	
	private float distance;
	private GameObject nextTarget;
	private Collider[] objectsAroundMe;
	private GameObject colGO;
	private float tmpDist;
	
	private AttributesController attributes;
	private Transform myParent;
	public tipo range;
	
	private float structureCompensation;
	
	void StartMe()
	{
		myParent = transform.parent;
		attributes = myParent.GetComponent<AttributesController>();
		behavior = myParent.GetComponent<PlayMakerFSM>();
		_collider = GetComponent<SphereCollider>();
		redSideLayer = LayerMask.NameToLayer("RedSide");
		blueSideLayer = LayerMask.NameToLayer("BlueSide");
		redStructuresLayer = LayerMask.NameToLayer("RedStructures");
		blueStructuresLayer = LayerMask.NameToLayer("BlueStructures");
		bool isBlue = myParent.gameObject.layer == blueSideLayer;
		unitLayer = isBlue ? redSideLayer : blueSideLayer;
		structureLayer = isBlue ? redStructuresLayer : blueStructuresLayer;
	}
	
	void FixedUpdate()
	{
		// Set-up is lazy: it runs on the first physics step and is repeated while no FSM has been
		// found.
		if(!behavior) StartMe();
		colGO = behavior.FsmVariables.GetFsmGameObject(OPPONENT).Value;
		if(!colGO) return;
		otherLayer = colGO.layer;
		// An opponent whose layer is neither the enemy units nor the enemy structures is treated
		// as gone, for example because it died.
		if(otherLayer != unitLayer && otherLayer != structureLayer){
			// The opponent died: the nearest enemy left inside the range is the next one.
			nextTarget = null;
			distance = Mathf.Infinity;
			// Searches the enemy unit and structure layers within the trigger's radius around the
			// parent.
			objectsAroundMe = Physics.OverlapSphere(myParent.position, _collider.radius, (1 << unitLayer) | (1 << structureLayer));
			foreach(Collider col in objectsAroundMe){
				tmpDist = Vector3.Distance(myParent.position, col.transform.position);
				if(tmpDist < distance){
					distance = tmpDist;
					nextTarget = col.gameObject;
				}
			}
			behavior.FsmVariables.GetFsmGameObject(OPPONENT).Value = nextTarget;
			// The GameObject converts to true when it exists, so isValid follows whether a new
			// target was found.
			behavior.FsmVariables.GetFsmBool(IS_VALID).Value = nextTarget;
			if(nextTarget) attributes.SetOpponentFeedback(nextTarget.transform);
			// With a target, the FSM goes straight to Attack. Otherwise it returns to Idle.
			behavior.SendEvent(nextTarget ? ATTACK : IDLE);
			return;
		}
		// A structure's reach is reduced by its half-width. For example, at distance 7 with
		// extents.x 2 and radius 5, 7 − 2 = 5, which counts as in range.
		structureCompensation = otherLayer == structureLayer ? colGO.GetComponent<Collider>().bounds.extents.x : 0;
		if(Vector3.Distance(myParent.position, colGO.transform.position) - structureCompensation <= _collider.radius) return;
		// isValid is cleared and the event sent only once per exit, so OutOfAttackRange is not
		// repeated every step.
		if(behavior.FsmVariables.GetFsmBool(IS_VALID).Value){
			behavior.FsmVariables.GetFsmBool(IS_VALID).Value = false;
			behavior.SendEvent(OUT_OF_RANGE);
		}
		// Out of range the hero chases, and gives up after its time.
		tmpTimeToQuitChase += Time.deltaTime;
		// For example, with timeToQuitChase 3 the hero gives up after 3 seconds out of range,
		// unless OnTriggerStay resets the timer first.
		if(tmpTimeToQuitChase < timeToQuitChase) return;
		tmpTimeToQuitChase = 0;
		behavior.FsmVariables.GetFsmGameObject(OPPONENT).Value = null;
		behavior.SendEvent(IDLE);
	}
	
	void OnTriggerStay(Collider other)
	{
		// Only the current opponent matters. Stays before set-up has found the FSM are ignored.
		if(!behavior || other.gameObject != behavior.FsmVariables.GetFsmGameObject(OPPONENT).Value) return;
		tmpTimeToQuitChase = 0;
		// The event is raised once on entering range, not on every stay.
		if(behavior.FsmVariables.GetFsmBool(IS_VALID).Value) return;
		behavior.FsmVariables.GetFsmBool(IS_VALID).Value = true;
		behavior.SendEvent(ON_PLAYER_ATTACK_RANGE);
	}
}
