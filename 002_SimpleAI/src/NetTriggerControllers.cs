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
	}
	
	void StartMe()
	{
	}
	
	void FixedUpdate ()
    {
	}
	
	void OnTriggerStay(Collider other)
    {
	}
	
	void OnTriggerExit(Collider other)
	{
	}
}
