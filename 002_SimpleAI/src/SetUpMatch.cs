using UnityEngine;

public class SetUpMatch : MonoBehaviour
{
}
