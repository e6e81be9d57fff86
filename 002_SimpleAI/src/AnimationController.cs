using UnityEngine;

public class AnimationController : MonoBehaviour {
	
	/// <summary>
	/// Nothing in this class assigns character, so the Transform comes from the Inspector.
	/// </summary>
	public Transform character;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Throw(){
	}
}
