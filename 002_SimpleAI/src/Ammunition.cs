using UnityEngine;

public class Ammunition : MonoBehaviour {

	public 		bool 			activated;
	public		Transform		target;
	public		float			speed;
	/// <summary>
	/// Private, unlike the other shot settings, so the Inspector cannot set it.
	/// </summary>
	private		int				damage;
	public		GameObject		hit;
	public		GameObject		shot;
	private		Transform		myTransform;

	public 	bool		BeginShotForward;
	public 	float		NumberOfMovesForward;

	void Awake () {
	}

	/// <summary>
	/// Public so code outside this class, such as animation or event callbacks, can trigger the
	/// hit.
	/// </summary>
	public void HitEvent()
	{
	}

	void FinishShot()
	{
	}

	void Update () {
	}
}
