using UnityEngine;

/// <summary>
/// The local input: its Hero is the player's hero (NetInputController.hero in a networked match).
/// </summary>
public class InputManager : MonoBehaviour
{
	public GameObject Hero { get { return NetInputController.instance ? NetInputController.instance.hero : GameManager.instance.HERO; } }
}
