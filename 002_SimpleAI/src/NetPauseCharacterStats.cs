/*
 * Drives the pause panel that shows the local hero's stats and skill levels. A single instance is
 * reachable through the static field. ShowCharacterStats activates the panel and refreshes its
 * bars, which read the hero through NetInputController. Skill upgrades requested here go through
 * NetAttributesController.IncreaseSkillLevel.
 */
using UnityEngine;

public class NetPauseCharacterStats : MonoBehaviour {

	const int MAX_LEVEL = 20;

	public static NetPauseCharacterStats instance;
	
	public bool isOpened;

	public Transform heroBorders;
	public Transform[] skillBorders;
	public Transform skillSelectionMark;
	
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

	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		instance = null;
	}

	// Use this for initialization
	void Start () {
		options = FindObjectOfType<Options>();
	}

	public void ShowCharacterStats(){
		isOpened = true;
		gameObject.SetActive(true);
		RefreshHeroIcons();
		RefreshSkillIcons();
		RefreshCharacterStatus();
		RefreshSkillPanel();
	}
    
	public void ShowGameStats(){
		HideCharacterStats();
	}

	public void HideCharacterStats(){
		isOpened = false;
		gameObject.SetActive(false);
	}
	
	void RefreshHeroIcons() {
		heroBorders.gameObject.SetActive(true);
	}
	
	void RefreshSkillIcons() {
		skillSelectionMark.position = skillBorders[selectedSkill].position;
	}
	
	void QuitMatch() {
		options.AskToMainMenu();
	}
	
	void ConfirmQuit() {
		// The server records the quit before the menu loads, so the coming loss of connection is
		// not counted as LOST_CONNECTION.
		FindObjectOfType<NetInputController>().heroInfo.networkView.RPC("QuitMatch", uLink.RPCMode.Server);
		GameClient.isQuitingMatch = true;
		options.CallMainMenu();
	}
	
	public void RefreshCharacterStatus(){
		NetAttributesController hero = FindObjectOfType<NetInputController>().heroInfo;
		float[] stats = { hero.armor, hero.damage, hero.hpMax, hero.movement, hero.attackRange };
		float[] increases = { hero.armorIncreasePerLevel, hero.damageIncreasePerLevel, hero.hpMaxIncreasePerLevel, hero.movementIncreasePerLevel, hero.attackIncreasePerLevel };
		UIProgressBar[] bars = { heroLevelCurrentArmorBar, heroLevelCurrentDamageBar, heroLevelCurrentHealthBar, heroLevelCurrentMovementBar, heroLevelCurrentRangeBar };
		for(int i = 0; i < bars.Length; i++){
			// Each bar compares the current stat with its projected value at level 20. Armour 10,
			// rising 2 per level, at level 5 gives 10 / (10 + 30) = 0.25. Arrows show only for
			// stats that grow with level.
			bars[i].Value = stats[i] / (stats[i] + increases[i] * (MAX_LEVEL - hero.levelCurrent));
			heroNextLevelArrows[i].enabled = increases[i] > 0;
		}
	}
	
	public void RefreshSkillPanel() {
		NetAttributesController hero = FindObjectOfType<NetInputController>().heroInfo;
		skillLevelBar.Value = (float)hero.skillController.skillLevels[selectedSkill] / hero.skillController.maxSkillLevels[selectedSkill];
		// A skill's arrow shows only while a point is left and that skill is below its maximum.
		for(int i = 0; i < skillNextLevelArrows.Length; i++)
			skillNextLevelArrows[i].enabled = hero.skillPoints > 0 && hero.skillController.skillLevels[i] < hero.skillController.maxSkillLevels[i];
	}
	
	public void IncreaseSkillLevel() {
		// On a client the level changes only when the server's UpdateSkillLevelUp arrives, so this
		// redraw can run before it.
		FindObjectOfType<NetInputController>().heroInfo.IncreaseSkillLevel(selectedSkill);
		RefreshSkillPanel();
	}
	
	public void SelectHero(int hero) {
		selectedHero = hero;
		RefreshHeroIcons();
		RefreshCharacterStatus();
	}
	
	public void SelectSkill(int skill) {
		selectedSkill = skill;
		RefreshSkillIcons();
		RefreshSkillPanel();
	}
}
