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
	}

	void FixedUpdate ()
    {
	}
	
	public void SetNetFeedback(GameObject opp){
	}
	
	void OnTriggerStay(Collider other)
    {
	}
}
