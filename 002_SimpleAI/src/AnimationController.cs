using UnityEngine;

public class AnimationController : MonoBehaviour {
	
	/// <summary>
	/// Nothing in this class assigns character, so the Transform comes from the Inspector.
	/// </summary>
	public Transform character;
	
	// Use this for initialization
	void Start () {
		character.animation.Play("Idle");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Fire1"))
			Throw();
	}
	
	public void Throw(){
		character.animation.Play("Throw");
		character.animation.PlayQueued("Idle");
	}
}
