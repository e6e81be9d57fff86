using UnityEngine;

public class FontSelector : MonoBehaviour
{
}
