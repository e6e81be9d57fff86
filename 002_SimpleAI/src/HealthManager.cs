using UnityEngine;

public class HealthManager : MonoBehaviour
{
}
