using UnityEngine;

/// <summary>
/// Pause screen showing hero and skill stats; a static instance gives one global access point.
/// </summary>
public class NetPauseCharacterStats : MonoBehaviour {

	public static NetPauseCharacterStats instance;
	
	public bool isOpened;

	public Transform heroBorders;
	public Transform[] skillBorders;
	public Transform skillSelectionMark;
	
	/// <summary>
	/// One bar per stat; heroNextLevelArrows mark which stats grow at the next level.
	/// </summary>
	public UIProgressBar heroLevelCurrentArmorBar;
	public UIProgressBar heroLevelCurrentDamageBar;
	public UIProgressBar heroLevelCurrentHealthBar;
	public UIProgressBar heroLevelCurrentMovementBar;
	public UIProgressBar heroLevelCurrentRangeBar;
	public Renderer[] heroNextLevelArrows;
	public Renderer[] skillNextLevelArrows;
	public UIProgressBar skillLevelBar;
	
	/// <summary>
	/// Indexes of the hero and skill currently chosen on the panel.
	/// </summary>
	int selectedHero;
	int selectedSkill;
	
	Options options;

	void Awake() {
	}

	void OnDestroy() {
	}

	// Use this for initialization
	void Start () {
	}

	public void ShowCharacterStats(){
	}
    
	public void ShowGameStats(){
	}

	public void HideCharacterStats(){
	}
	
	void RefreshHeroIcons() {
	}
	
	void RefreshSkillIcons() {
	}
	
	void QuitMatch() {
	}
	
	void ConfirmQuit() {
	}
	
	public void RefreshCharacterStatus(){
	}
	
	public void RefreshSkillPanel() {
	}
	
	public void IncreaseSkillLevel() {
	}
	
	public void SelectHero(int hero) {
	}
	
	public void SelectSkill(int skill) {
	}
}
