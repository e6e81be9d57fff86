using UnityEngine;

public class SkillTargets : MonoBehaviour
{
}
