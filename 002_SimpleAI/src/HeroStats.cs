using UnityEngine;

/// <summary>
/// A hero's stat record: base values and their increase per level.
/// </summary>
public class HeroStats : MonoBehaviour
{
}
