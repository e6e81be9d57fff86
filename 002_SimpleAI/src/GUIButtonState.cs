using UnityEngine;

public class GUIButtonState : MonoBehaviour
{
}
