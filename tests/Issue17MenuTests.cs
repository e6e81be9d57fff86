/*
 * Drives the menu, audio, splash, loading and map-selection components through scenes built in
 * code. It checks their effects on PlayerPrefs, renderers, panels, time scale and the loaded
 * level. Small builders create named objects, panel managers whose child panels start hidden, and
 * an AudioManager whose fields are filled before it wakes. Several collaborators are never
 * assigned to a field and can only be reached by name, so names such as "HUD", "MiniMap Camera"
 * and "Loading Panel" are part of the setup. Time passes by stepping frames, and one test spawns a
 * game server process so that it can be killed.
 */
using UnityEngine;
using Xunit;

public class Issue17MenuTests : World
{
	/// <summary>
	/// xUnit builds a new instance for each test, so clearing PlayerPrefs here starts every test
	/// with no stored SoundFX, Language or Accounts keys.
	/// </summary>
	public Issue17MenuTests() { PlayerPrefs.DeleteAll(); }

	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Each child panel starts inactive, so the manager shows no panel at first; later checks read
	/// CurrentPanel by the child's name.
	/// </summary>
	static UIPanelManager Panels(string name, params string[] panels)
	{
		var manager = Add<UIPanelManager>(name);
		foreach (string p in panels) Add<UIPanel>(p, manager.transform).gameObject.SetActive(false);
		return manager;
	}

	static LoadingManager Loading() => Panels("Loading", "Loading Panel", "Disconnected Panel").gameObject.AddComponent<LoadingManager>();

	/// <summary>
	/// The object stays inactive while its sources, range and flags are set, so the AudioManager's
	/// Awake and OnEnable run only when it is activated with every field in place. The 2 to 12
	/// range is what the distance test relies on.
	/// </summary>
	static AudioManager Audio()
	{
		Add<AudioListener>("Listener");
		var audio = new GameObject("Audio");
		audio.SetActive(false);
		var manager = audio.AddComponent<AudioManager>();
		manager.selfSource = audio.AddComponent<AudioSource>();
		manager.musicSource = Add<AudioSource>("Music");
		manager.minDistance = 2;
		manager.maxDistance = 12;
		manager.isSoundFX = manager.isMusic = true;
		audio.SetActive(true);
		return manager;
	}

	[Fact]
	public void OptionsSoundPauseLoginLanguage()
	{
		AudioManager audio = Audio();
		Loading();
		Add<Etcetera>("Etcetera");
		// These two objects are never handed to Options, so Pause and Resume must find them by
		// these names to hide and show them.
		GameObject hud = new GameObject("HUD"), miniMap = new GameObject("MiniMap Camera");
		var go = new GameObject("Options");
		go.SetActive(false);
		var options = go.AddComponent<Options>();
		options.spriteSoundFXOn = Add<Renderer>("a"); options.spriteSoundFXOff = Add<Renderer>("b");
		options.spriteMusicOn = Add<Renderer>("c"); options.spriteMusicOff = Add<Renderer>("d");
		options.notificationOn = Add<Renderer>("e"); options.notificationOff = Add<Renderer>("f");
		options.loginPopUp = new GameObject("Login").transform;
		options.languagePopUp = Add<LanguageMenu>("Languages").transform;
		options.languagePopUp.gameObject.SetActive(false);
		var english = Add<LanguageOption>("English", options.languagePopUp);
		english.myIndex = 1;
		english.switchOn = new GameObject("on").transform; english.switchOff = new GameObject("off").transform;
		go.SetActive(true);
		Frames(1);

		// Audio() starts with sound effects on, so one call turns them off: the stored key becomes
		// 0, the Off sprite shows and the manager's flag drops. SetMusic works the same way for
		// music.
		options.SetSoundFx();
		Assert.Equal(0, PlayerPrefs.GetInt("SoundFX"));
		Assert.True(options.spriteSoundFXOff.enabled && !options.spriteSoundFXOn.enabled);
		Assert.False(audio.isSoundFX);
		options.SetMusic();
		Assert.False(audio.isMusic || options.spriteMusicOn.enabled);

		options.Pause();
		Assert.Equal(0, Time.timeScale);
		Assert.False(hud.activeSelf || miniMap.activeSelf);
		options.Resume();
		Assert.True(Time.timeScale == 1 && hud.activeSelf && !Options.HideInterface);

		options.ShowLogin();
		// The keyboard opened by ShowLogin is answered with blank text, so the popup must stay
		// open and no Accounts key may be written.
		iPhoneKeyboard.last.text = "  ";
		iPhoneKeyboard.last.done = true;
		Frames(1);
		Assert.True(options.loginPopUp.gameObject.activeSelf);
		Assert.False(PlayerPrefs.HasKey("Accounts"));

		options.AskChangeLanguage();
		Frames(1);
		// SelectLanguage switches the English option (myIndex 1) on, and ChangeLanguage then
		// stores that index and closes the popup.
		english.SendMessage("SelectLanguage");
		Assert.True(english.switchOn.gameObject.activeSelf);
		options.SendMessage("ChangeLanguage");
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
		Assert.False(options.languagePopUp.gameObject.activeSelf);
	}

	[Fact]
	public void AudioDistanceLoopFadeSwitches()
	{
		AudioManager audio = Audio();
		var source = Add<AudioSource>("Source");
		source.transform.position = new Vector3(7, 0, 0);
		var clip = new AudioClip();
		audio.Play(source, clip, true);
		Assert.Equal(0.5f, source.volume, 3);
		audio.Play(source, clip, true, true);
		Assert.Equal(1, source.volume);

		audio.TurnOffSoundFX();
		Assert.False(source.isPlaying);
		var other = Add<AudioSource>("Other");
		audio.Play(other, clip, false);
		Assert.False(other.isPlaying);
		audio.TurnOnSoundFX();
		Assert.True(source.isPlaying);

		audio.Stop(source, true, true, 1);
		Frames(25);
		Assert.True(source.isPlaying && source.volume < 1);
		Frames(30);
		Assert.False(source.isPlaying);
		Assert.Null(source.clip);

		audio.defeatMusic = clip;
		audio.PlayVictory(false);
		Assert.True(audio.musicSource.isPlaying && audio.musicSource.clip == clip);
		audio.TurnOffMusic();
		Assert.False(audio.musicSource.isPlaying);
	}

	[Fact]
	public void SplashLanguageTutorialAndLoading()
	{
		LoadingManager loading = Loading();
		UIPanelManager panels = loading.GetComponent<UIPanelManager>();
		var go = new GameObject("Splash");
		go.SetActive(false);
		var splash = go.AddComponent<SplashScreen>();
		splash.multilanguageGroup = new GameObject("Languages");
		splash.multilanguageGroup.SetActive(false);
		splash.blackScreenMultiLanguage = new GameObject("Black");
		splash.loadingTextFontSelector = Add<GUIText>("Loading Text").gameObject.AddComponent<FontSelector>();
		// Only slot 2 holds a font, and LoadRussian must pick it while storing Language 2.
		splash.loadingTextFontSelector.fonts = new Font[4];
		splash.loadingTextFontSelector.fonts[2] = new Font();
		go.SetActive(true);
		Frames(1);
		Assert.True(splash.multilanguageGroup.activeSelf);

		splash.SendMessage("LoadRussian");
		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.Same(splash.loadingTextFontSelector.fonts[2], splash.loadingTextFontSelector.guiText.font);
		// Expected timeline: by 30 frames the Loading Panel shows, and by 60 the tutorial level is
		// loaded and no panel remains.
		Frames(30);
		Assert.Equal("Loading Panel", panels.CurrentPanel.name);
		Frames(30);
		Assert.Equal(LoadingManager.TUTORIAL, Application.loadedLevelName);
		Assert.Null(panels.CurrentPanel);

		// After the multiplayer level loads, the client connects to a spawned server; killing that
		// server must bring up the Disconnected Panel.
		loading.SetLoadingMultiplayerLevel("Map01", true, new PlayerData[2]);
		Frames(3);
		Assert.Equal("Map01", Application.loadedLevelName);
		int port = FreePort();
		var server = Spawn("Player.dll", "GameServer", "--set", "GameServer.port=" + port);
		Assert.True(Until(() => PeerSaid("initialized on port " + port), 60));
		new GameObject().AddComponent<GameClient>().Connect("localhost", port, "Ann", "Blue");
		Assert.True(Until(() => uLink.Network.isClient));
		server.Kill();
		Assert.True(Until(() => panels.CurrentPanel?.name == "Disconnected Panel"));

		// The logo stays inactive until LoadSplash has its renderer. The renderer starts hidden,
		// must show on the first frame, and about 105 frames later the splash level must be
		// loaded.
		var logo = new GameObject("Logo");
		logo.SetActive(false);
		logo.AddComponent<LoadSplash>().logoRenderer = logo.AddComponent<Renderer>();
		logo.renderer.enabled = false;
		logo.SetActive(true);
		Frames(1);
		Assert.True(logo.renderer.enabled);
		Frames(105);
		Assert.Equal(LoadingManager.SPLASH, Application.loadedLevelName);
	}

	[Fact]
	public void MapCardsAndLoadMap()
	{
		Add<Etcetera>("Etcetera");
		Add<SetUpMatch>("SetUp").menuPanelManager = Panels("Menu", "Setup Panel");
		var template = new GameObject("Card");
		template.SetActive(false);
		Resources.Register("Card", template);
		var card = template.AddComponent<MapSelectionTemplate>();
		template.AddComponent<Renderer>();
		card.selectButton = template.AddComponent<GUIButtonState>();
		card.locked = new GameObject("Lock").transform;
		card.locked.parent = template.transform;
		var go = new GameObject("Maps");
		go.SetActive(false);
		var maps = go.AddComponent<MapInformation>();
		maps.mapTemplate = template;
		maps.mapsFile = (TextAsset)Resources.Load("Maps");
		maps.mapsPremiumFile = (TextAsset)Resources.Load("MapsPremium");
		// Activating Maps reads both text assets and builds the cards under it. Four are expected,
		// with the third and fourth locked, and the fourth's lock marker shown.
		go.SetActive(true);

		MapSelectionTemplate[] cards = go.GetComponentsInChildren<MapSelectionTemplate>();
		Assert.Equal(4, cards.Length);
		Assert.False(cards[0].isLocked);
		Assert.True(cards[2].isLocked && !cards[2].selectButton.isEnabled);
		Assert.True(cards[3].isLocked && cards[3].locked.gameObject.activeSelf);

		// Card 1 loads two enemy heroes, the second with a PaladinSweep skill. Pressing card 0
		// afterwards sets Map01, empties that list and opens the Setup Panel, so each press
		// replaces the previous selection.
		cards[1].selectButton.Press();
		Assert.Equal(2, MapInfoLoader.enemyHeroes.Count);
		Assert.Equal("PaladinSweep", MapInfoLoader.enemyHeroes[1].newSkills[0].prefabName);
		cards[0].selectButton.Press();
		Assert.Equal("Map01", MapInfoLoader.unityMap);
		Assert.Empty(MapInfoLoader.enemyHeroes);
		Assert.Equal("Setup Panel", Object.FindObjectOfType<SetUpMatch>().menuPanelManager.CurrentPanel.name);

		// Presses on locked cards must leave id at 1 and the cards still locked.
		cards[3].selectButton.Press();
		cards[2].selectButton.Press();
		Assert.Equal(1, MapInfoLoader.id);
		Assert.True(cards[3].isLocked);
	}
}
