using UnityEngine;


public class PauseCharacterStats : MonoBehaviour {
	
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
	}

	public void ShowCharacterStats()
    {
    }

    public void ShowGameStats()
    {
    }

    public void HideCharacterStats()
    {
    }
	
	void RefreshHeroIcons()
	{
	}
	
	void RefreshSkillIcons()
	{
	}
	
	void RefreshCharacterStatus()
    {
    }
	
	void RefreshSkillPanel()
    {
	}
	
	public void IncreaseSkillLevel ()
	{
	}
	
	public void SelectHero(int hero)
	{
	}
	
	public void SelectSkill(int skill){
	}
}
