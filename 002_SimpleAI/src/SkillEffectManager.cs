using UnityEngine;

public class SkillEffectManager : MonoBehaviour
{
}
