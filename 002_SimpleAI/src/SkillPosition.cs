using UnityEngine;

public class SkillPosition : MonoBehaviour
{
}
