using UnityEngine;

public class SteeringAgentComponent : MonoBehaviour
{
}
