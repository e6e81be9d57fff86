using UnityEngine;

public class TriggerPlayer : MonoBehaviour {

	public enum tipo {Attack}
	/// <summary>
	/// These strings must match the variable and event names defined in the PlayMaker FSM.
	/// </summary>
	private const string OPPONENT = "Opponent";
	private const string ATTACK = "Attack";
	private const string IDLE = "Idle";
	private const string CHASE = "Chase";
	private const string IS_VALID = "isValid";
	/// <summary>
	/// FSM event names for entering and leaving the player's attack range.
	/// </summary>
	private const string ON_PLAYER_ATTACK_RANGE = "OnPlayerAttackRange";
	private const string OUT_OF_RANGE = "OutOfAttackRange";
	
	
	private PlayMakerFSM behavior;
	
	private int unitLayer;
	private int structureLayer;
	/// <summary>
	/// Public so the chase timeout can be tuned in the Inspector.
	/// </summary>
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
	/// <summary>
	/// Buffer for nearby colliders that is reused when choosing the next target.
	/// </summary>
	private Collider[] objectsAroundMe;
	private GameObject colGO;
	private float tmpDist;
	
	private AttributesController attributes;
	private Transform myParent;
	public tipo range;
	
	private float structureCompensation;
	
	void StartMe()
	{
	}
	
	void FixedUpdate()
	{
	}
	
	void OnTriggerStay(Collider other)
	{
	}
}
