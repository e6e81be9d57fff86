/*
 * Shows the pause screen's details for the blue heroes in the scene's AIStats. It fills bars for
 * armor, damage, health, movement and range, lights arrows where a stat grows per level or skill
 * points remain, and puts borders on the selected hero and skill. Selections are kept between
 * openings.
 */
using UnityEngine;


public class PauseCharacterStats : MonoBehaviour {
	
	const int MAX_LEVEL = 20;
	
	public Transform[] heroBorders;
	public Transform[] skillBorders;
	public UIProgressBar heroLevelCurrentArmorBar;
	public UIProgressBar heroLevelCurrentDamageBar;
	public UIProgressBar heroLevelCurrentHealthBar;
	public UIProgressBar heroLevelCurrentMovementBar;
	public UIProgressBar heroLevelCurrentRangeBar;
	
	public Renderer[] heroNextLevelArrows;
	public Renderer[] skillNextLevelArrows;
	
	public UIProgressBar skillLevelBar;
	
	int selectedHero;
	int selectedSkill;
	
	Options options;
	
	void Start () {
		options = FindObjectOfType<Options>();
	}

	public void ShowCharacterStats()
    {
		gameObject.SetActive(true);
		SelectHero(selectedHero);
	}

    public void ShowGameStats()
    {
		HideCharacterStats();
	}

    public void HideCharacterStats()
    {
		gameObject.SetActive(false);
	}
	
	void RefreshHeroIcons()
	{
		for(int i = 0; i < heroBorders.Length; i++) heroBorders[i].gameObject.SetActive(i == selectedHero);
	}
	
	void RefreshSkillIcons()
	{
		for(int i = 0; i < skillBorders.Length; i++) skillBorders[i].gameObject.SetActive(i == selectedSkill);
	}
	
	void RefreshCharacterStatus()
    {
		AttributesController hero = FindObjectOfType<AIStats>().blueHeros[selectedHero];
		float[] stats = { hero.armor, hero.damage, hero.hpMax, hero.movement, hero.attackRange };
		float[] increases = { hero.armorIncreasePerLevel, hero.damageIncreasePerLevel, hero.hpMaxIncreasePerLevel, hero.movementIncreasePerLevel, hero.attackIncreasePerLevel };
		UIProgressBar[] bars = { heroLevelCurrentArmorBar, heroLevelCurrentDamageBar, heroLevelCurrentHealthBar, heroLevelCurrentMovementBar, heroLevelCurrentRangeBar };
		for(int i = 0; i < bars.Length; i++){
			// Each bar is the current stat over its value at level 20. For example, armor 10 with
			// +1 per level at level 5 gives 10 / (10 + 15) = 0.4.
			bars[i].Value = stats[i] / (stats[i] + increases[i] * (MAX_LEVEL - hero.levelCurrent));
			heroNextLevelArrows[i].enabled = increases[i] > 0;
		}
    }
	
	void RefreshSkillPanel()
    {
		AttributesController hero = FindObjectOfType<AIStats>().blueHeros[selectedHero];
		// The skill arrows show while the hero has unspent skill points.
		foreach(Renderer arrow in skillNextLevelArrows) arrow.enabled = hero.skillPoints > 0;
	}
	
	public void IncreaseSkillLevel ()
	{
		// Spends a point on the selected skill, then refreshes the arrows.
		FindObjectOfType<AIStats>().blueHeros[selectedHero].IncreaseSkillLevel(selectedSkill);
		RefreshSkillPanel();
	}
	
	public void SelectHero(int hero)
	{
		selectedHero = hero;
		RefreshHeroIcons();
		RefreshCharacterStatus();
		RefreshSkillPanel();
	}
	
	public void SelectSkill(int skill){
		selectedSkill = skill;
		RefreshSkillIcons();
		RefreshSkillPanel();
	}
}
