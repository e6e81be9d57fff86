/*
 * Holds a template prefab and a lastItem reference; its Awake and Update have no body.
 */
using UnityEngine;

public class NetItemInformation : MonoBehaviour
{
	
	public GameObject template;

	void Awake() {
	}

	void Update() {
	}
	
	public GameObject lastItem;
	
	string indexWinItem1;
	string indexWinItem2;
	
	string indexLoseItem1;
	string indexLoseItem2;
	
	int tempIndex1;
	int tempIndex2;
	
	bool foundWinItem1;
	bool foundWinItem2;
	
	bool foundLoseItem1;
	bool foundLoseItem2;
	
	bool isFeatured;
}
