using UnityEngine;

public class NavigationAgentComponent : MonoBehaviour
{
}
