using UnityEngine;

public class Brain : MonoBehaviour
{
}
