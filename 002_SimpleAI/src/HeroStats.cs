using UnityEngine;

/// <summary>
/// A hero's stat record: base values and their increase per level.
/// </summary>
public class HeroStats : MonoBehaviour
{
	public	int		hpMax;
	public	int		hpMaxIncreasePerLevel;
	public	float	damage;
	public	float	damageIncreasePerLevel;
	public	float	armor;
	public	float	armorIncreasePerLevel;
	public	float	movement;
	public	float	movementIncreasePerLevel;
	public	float	abilityRegeneration;
	public	float	abilityRegenerationIncreasePerLevel;
	public	float	attackRange;
	public	float	attackIncreasePerLevel;
}
