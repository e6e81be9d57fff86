using UnityEngine;

public class ItemInformation : MonoBehaviour
{
}
