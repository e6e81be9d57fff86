using UnityEngine;

public class InputManager : MonoBehaviour
{
	public GameObject Hero;
}
