// The scenes "menu" and "debug", built in code and wired as the inspector would: each object is named
// after the field that points at it.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Prefabs must be registered first, since both scene builders read Prefabs fields and load
	/// registered paths; the builders are handed to Runtime under the names "menu" and "debug", and
	/// Program.Start loads "menu".
	/// </summary>
	public static void Register()
	{
		Prefabs.Register();
		Runtime.RegisterScene("menu", Menu);
		Runtime.RegisterScene("debug", Debug);
	}

	static void Menu()
	{
		// The camera carries the ScreenManager, whose screens list is an empty array, not null,
		// and whose game, canvas, popup transform and menu fields are filled in further down.
		GameObject cam = Make.Go("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -5);
		cam.AddComponent<Camera>();
		cam.AddComponent<FrustumPlane>();
		ScreenManager screens = cam.AddComponent<ScreenManager>();
		screens.screens = new ScreenData[0];
		Make.Add<EventSystem>("EventSystem");
		Make.Add<Clock>("Clock");

		// Every clip list holds a single one-second clip from Make.Clips, one per sound field.
		GameObject soundObject = Make.Go("Sound", null, typeof(AudioSource));
		Sound sound = soundObject.AddComponent<Sound>();
		sound.soundPrefab = Prefabs.sound;
		sound.engageVoice = Make.Clips("engage");
		sound.leave = Make.Clips("leave");
		sound.die = Make.Clips("die");
		sound.gameOverSFX = Make.Clips("game over");
		sound.gameOverVoice = Make.Clips("game over voice");
		sound.soFastSFX = Make.Clips("so fast");
		sound.soFastVoice = Make.Clips("so fast voice");
		sound.oneUpSFX = Make.Clips("one up");
		sound.oneUpVoice = Make.Clips("one up voice");
		sound.skippedSFX = Make.Clips("skipped");
		sound.skippedVoice = Make.Clips("skipped voice");
		// rotationLoop is a child AudioSource of its own, looping at half volume, and Play is
		// called while the scene is still being built.
		sound.rotationLoop = Make.Add<AudioSource>("rotationLoop", soundObject.transform);
		sound.rotationLoop.loop = true;
		sound.rotationLoop.volume = 0.5f;
		sound.rotationLoop.clip = Make.Clip("thrusters");
		sound.rotationLoop.Play();
		MusicSequencer music = Make.Go("MusicSequencer", null, typeof(AudioSource)).AddComponent<MusicSequencer>();
		music.GetComponent<AudioSource>().loop = true;
		// Four tracks, with levelTwo, levelThree and levelFour set in rising order to 5, 15 and
		// 30.
		music.tracks = new[] { Make.Clip("track 1"), Make.Clip("track 2"), Make.Clip("track 3"), Make.Clip("track 4") };
		music.levelTwo = 5;
		music.levelThree = 15;
		music.levelFour = 30;

		GameObject transitionObject = Make.Ui("Transition", null, typeof(Canvas));
		// Transition gets the canvas's own RectTransform and a CanvasGroup on a cover child.
		Transition transition = transitionObject.AddComponent<Transition>();
		transition.canvas = (RectTransform)transitionObject.transform;
		transition.cover = Make.Ui("cover", transitionObject.transform).AddComponent<CanvasGroup>();
		Make.Add<SocialWrapper>("SocialWrapper");
		Make.Add<Achievements>("Achievements");
		// Purchaser's shipDatabase is loaded from Resources by the path Ship Database when the
		// scene is built; the debug scene loads it the same way for its own Purchaser.
		Make.Add<Purchaser>("Purchaser").shipDatabase = Resources.Load<ShipDatabase>("Ship Database");
		Make.Add<Bills>("Bills");

		Transform planets = Make.Go("Planets").transform;
		// The starting planet is a copy of the registered Planet Container under Planets, renamed
		// currentPlanet, not scrolling, radius 1.15, with a Rocky model copied in as its child;
		// Game receives it as currentPlanet.
		GameObject firstPlanet = Object.Instantiate(Resources.Load<GameObject>("Planet Container"), planets);
		firstPlanet.name = "currentPlanet";
		firstPlanet.GetComponent<Planet>().scrolling = false;
		firstPlanet.GetComponent<Planet>().radius = 1.15f;
		Object.Instantiate(Resources.Load<GameObject>("Generic Planets/Rocky"), firstPlanet.transform);
		GameObject gameObject = Make.Go("Game");
		Game game = gameObject.AddComponent<Game>();
		game.currentPlanet = firstPlanet;
		game.trails = Prefabs.trails;
		// PlanetSpawner shares the Game object and is given the same Planets transform the first
		// planet sits under.
		PlanetSpawner spawner = gameObject.AddComponent<PlanetSpawner>();
		spawner.planetParent = planets;
		// spawner.colors is the same array as Prefabs.colors and the menu's
		// characterBackgroundMaterials, so changing an element through one shows in the others.
		spawner.colors = Prefabs.colors;
		spawner.backgroundPlanets = Prefabs.backgroundPlanets;

		GameObject backgroundCanvas = Make.Ui("backgroundCanvas", null, typeof(Canvas));
		// Screen.width and Screen.height are read once, on the next line, so the manager keeps the
		// size the screen had when the scene was built.
		GameObject backgrounds = Make.Ui("backgroundManager", backgroundCanvas.transform);
		((RectTransform)backgrounds.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		BackgroundsManager backgroundManager = backgrounds.AddComponent<BackgroundsManager>();
		backgroundManager.items = Prefabs.backgroundItems;
		backgroundManager.banana = Prefabs.banana;
		backgroundManager.planetItem = Prefabs.planetItem;
		// The meteor shower is a child of the camera; the starfield and clouds stay at the root
		// and get FollowMainCamera instead.
		GameObject shower = Make.Go("shower", cam.transform, typeof(ParticleSystem));
		backgroundManager.shower = shower.AddComponent<MeteorShowerControl>();
		backgroundManager.shower.gradients = new[] { Make.Gradient(Color.white, Color.yellow), Make.Gradient(Color.white, Color.red) };
		game.backgroundManager = backgroundManager;
		GameObject starfield = Make.Go("Starfield", null, typeof(ParticleSystem), typeof(Starfield));
		starfield.AddComponent<FollowMainCamera>();
		MeshRenderer clouds = Make.Mesh("Clouds", null, Make.Material("Clouds", Color.white));
		clouds.gameObject.AddComponent<CloudBackground>();
		clouds.gameObject.AddComponent<FollowMainCamera>();

		GameObject gameCanvas = Make.Ui("gameCanvas", null, typeof(Canvas));
		GameCanvasUI gameCanvasUI = gameCanvas.AddComponent<GameCanvasUI>();
		// parentGroup holds the pause button; the normal and timed score UI prefabs are only
		// referenced here, not placed in the scene.
		gameCanvasUI.parentGroup = Make.Ui("parentGroup", gameCanvas.transform);
		gameCanvasUI.normalUIPrefab = Prefabs.normalScoreUI;
		gameCanvasUI.timedUIPrefab = Prefabs.timedScoreUI;
		GameScreenActions actions = gameCanvas.AddComponent<GameScreenActions>();
		actions.planetDebugText = Make.Label("planetDebugText", gameCanvas.transform);
		actions.planetDebugText.gameObject.AddComponent<FadeText>().col = Color.white;
		// The pause button calls TogglePause on GameScreenActions by name, as a persistent
		// listener.
		Make.Button("pauseButton", gameCanvasUI.parentGroup.transform, actions, "TogglePause");
		screens.gameGameObject = gameObject;
		screens.gameCanvasObject = gameCanvas;
		// Three empty UI children on the game canvas are passed to ScreenManager as the so-fast,
		// in-a-row and skipped transforms.
		screens.soFastTransform = Make.Ui("soFastTransform", gameCanvas.transform).transform;
		screens.inARowTransform = Make.Ui("inARowTransform", gameCanvas.transform).transform;
		screens.skippedTransform = Make.Ui("skippedTransform", gameCanvas.transform).transform;
		// Pause builds its UI under the game canvas, so it shares that canvas with the score UI.
		Pause(gameCanvas.transform, actions);

		GameObject gameOverCanvas = Make.Ui("gameOverCanvas", null, typeof(Canvas));
		NormalGameOverUI gameOver = gameOverCanvas.AddComponent<NormalGameOverUI>();
		// Everything on the game over screen hangs under mainMesh, including the particle holder
		// and the three star renderers.
		gameOver.mainMesh = Make.Ui("mainMesh", gameOverCanvas.transform).transform;
		gameOver.scoreText = Make.Label("scoreText", gameOver.mainMesh);
		gameOver.planetsText = Make.Label("planetsText", gameOver.mainMesh);
		gameOver.starsText = Make.Label("starsText", gameOver.mainMesh);
		gameOver.highscoreParticle = Prefabs.highscoreParticle;
		gameOver.particleHolder = Make.Go("particleHolder", gameOver.mainMesh).transform;
		// The star renderers use red, green and blue from the shared colors, in that order.
		gameOver.starRenderers = new Renderer[] { Make.Mesh("star1", gameOver.mainMesh, Prefabs.colors[0]), Make.Mesh("star2", gameOver.mainMesh, Prefabs.colors[1]), Make.Mesh("star3", gameOver.mainMesh, Prefabs.colors[2]) };

		screens.menuGameObject = MainMenu();
	}

	static void Pause(Transform canvas, GameScreenActions actions)
	{
		// PauseUI and AudioActions share pauseUI; the buttons below call them by method name.
		GameObject pauseObject = Make.Ui("pauseUI", canvas);
		PauseUI pause = pauseObject.AddComponent<PauseUI>();
		AudioActions audio = pauseObject.AddComponent<AudioActions>();
		pause.coverImage = Make.Ui("coverImage", pauseObject.transform).AddComponent<Image>();
		pause.menu = Make.Ui("menu", pauseObject.transform);
		Make.Label("pausedText", pause.menu.transform, "PAUSED").gameObject.AddComponent<BlinkText>();
		pause.optionsScreen = Make.Ui("optionsScreen", pause.menu.transform);
		Make.Button("quitButton", pause.optionsScreen.transform, pause, "AskToQuit");
		Make.Button("quickRestartButton", pause.optionsScreen.transform, pause, "AskToQuickRestart");
		// Two passes build the toggles: true gives soundButton calling ToggleSound with a
		// soundCross child, false gives musicButton calling ToggleMusic with a musicCross child.
		foreach (bool isSound in new[] { true, false })
		{
			string kind = isSound ? "sound" : "music";
			Button toggle = Make.Button(kind + "Button", pause.optionsScreen.transform, audio, isSound ? "ToggleSound" : "ToggleMusic");
			AudioToggleSprite sprite = toggle.gameObject.AddComponent<AudioToggleSprite>();
			sprite.isSound = isSound;
			sprite.audioCross = Make.Ui(kind + "Cross", toggle.transform, typeof(Image));
		}
		pause.confirmDialog = Make.Ui("confirmDialog", pause.menu.transform);
		// orbitTextMeshes holds the restart question and menuTextMeshes the quit question, both
		// inside confirmDialog.
		pause.orbitTextMeshes = new[] { Make.Label("restartQuestion", pause.confirmDialog.transform, "RESTART?").gameObject };
		pause.menuTextMeshes = new[] { Make.Label("quitQuestion", pause.confirmDialog.transform, "QUIT TO MENU?").gameObject };
		Make.Button("confirmButton", pause.confirmDialog.transform, pause, "OnConfirm");
		Make.Button("cancelButton", pause.confirmDialog.transform, pause, "CancelQuit");
		// The dialog starts inactive, so Program's click cannot find confirmButton or cancelButton
		// until something activates it.
		pause.confirmDialog.SetActive(false);
	}

	static GameObject MainMenu()
	{
		// The menu root is a Canvas; menuController holds both the ScrollRect and
		// NewMainMenuController, and scrollerPanel, 800 by 1000, is the scroll content.
		GameObject menu = Make.Ui("menu", null, typeof(Canvas));
		GameObject controller = Make.Ui("menuController", menu.transform);
		// This is the only ScrollRect these scenes build, so it is what Program's drag command
		// moves while the menu is active.
		ScrollRect scroller = controller.AddComponent<ScrollRect>();
		NewMainMenuController m = controller.AddComponent<NewMainMenuController>();
		m.topLevelParent = menu.transform;
		m.scroller = scroller;
		m.scrollerPanel = (RectTransform)Make.Ui("scrollerPanel", controller.transform).transform;
		m.scrollerPanel.sizeDelta = new Vector2(800, 1000);
		scroller.content = m.scrollerPanel;
		m.submenuParentTransform = Make.Ui("submenuParentTransform", controller.transform).transform;

		// These buttons are made without a target, so they carry no persistent listener; Program's
		// click invokes only what is added to their onClick elsewhere.
		m.modeShipsButton = Make.Button("modeShipsButton", menu.transform);
		m.modeCharactersButton = Make.Button("modeCharactersButton", menu.transform);
		m.modeLeaderboardsButton = Make.Button("modeLeaderboardsButton", menu.transform);
		m.modeInfoButton = Make.Button("modeInfoButton", menu.transform);
		// Only the ships, characters and leaderboards buttons get a ButtonRetractor; the info
		// button has none.
		m.shipsRetractor = m.modeShipsButton.gameObject.AddComponent<ButtonRetractor>();
		m.characterRetractor = m.modeCharactersButton.gameObject.AddComponent<ButtonRetractor>();
		m.leaderboardsRetractor = m.modeLeaderboardsButton.gameObject.AddComponent<ButtonRetractor>();
		m.nextButton = Make.Button("nextButton", menu.transform);
		m.startButton = Make.Button("startButton", menu.transform);
		m.debugButton = Make.Button("debugButton", menu.transform);
		m.soundMuteButton = Make.Button("soundMuteButton", menu.transform);
		m.buyUnlockEquipButton = Make.Button("buyUnlockEquipButton", menu.transform);
		// UnlitPowerToggle on the start button gets one green mesh renderer, startLight, as a
		// child of that button.
		m.startButtonUnlitToggle = m.startButton.gameObject.AddComponent<UnlitPowerToggle>();
		m.startButtonUnlitToggle.meshRenderers = new[] { Make.Mesh("startLight", m.startButton.transform, Make.Material("Start Light", Color.green)) };
		m.soundMuteCross = Make.Ui("soundMuteCross", m.soundMuteButton.transform, typeof(Image));

		// These read Prefabs fields, which Register fills before handing this builder to Runtime.
		m.characterSubmenuPrefab = Prefabs.characterSubmenu;
		m.shipsSubmenuPrefab = Prefabs.shipsSubmenu;
		m.leaderboardsSubmenuPrefab = Prefabs.leaderboardsSubmenu;
		m.infoPrefab = Prefabs.infoSubmenu;

		m.characterViviTitle = Make.Label("characterViviTitle", menu.transform, "VIVI").gameObject;
		m.characterFlipTitle = Make.Label("characterFlipTitle", menu.transform, "FLIP").gameObject;
		m.characterProfTitle = Make.Label("characterProfTitle", menu.transform, "PROF").gameObject;
		m.highScoreTitle = Make.Label("highScoreTitle", menu.transform, "HIGH SCORE").gameObject;
		m.bestTimeTitle = Make.Label("bestTimeTitle", menu.transform, "BEST TIME").gameObject;
		m.classicModeTitle = Make.Label("classicModeTitle", menu.transform, "CLASSIC").gameObject;
		m.timeAttackModeTitle = Make.Label("timeAttackModeTitle", menu.transform, "TIME ATTACK").gameObject;
		m.classifiedModeTitle = Make.Label("classifiedModeTitle", menu.transform, "CLASSIFIED").gameObject;
		m.buyNowTitle = Make.Label("buyNowTitle", menu.transform, "BUY NOW").gameObject;
		m.unlockTitle = Make.Label("unlockTitle", menu.transform, "UNLOCK").gameObject;
		m.equipTitle = Make.Label("equipTitle", menu.transform, "EQUIP").gameObject;
		m.scoreText = Make.Label("scoreText", menu.transform);
		m.starsText = Make.Label("starsText", menu.transform);
		m.starsIcon = Make.Mesh("starsIcon", menu.transform, Make.Material("Star", Color.yellow)).gameObject;
		m.dimMaterial = Make.Material("Dim", Color.gray);

		m.characterBackground = Make.Mesh("characterBackground", menu.transform, Prefabs.colors[0]).gameObject;
		m.characterBackgroundMaterials = Prefabs.colors;
		// The flipbook gets three blank 4 by 4 textures on a green screen mesh under the character
		// background.
		ImageFlipbook flipbook = Make.Mesh("screen", m.characterBackground.transform, Prefabs.colors[1]).gameObject.AddComponent<ImageFlipbook>();
		flipbook.images = new[] { new Texture2D(4, 4), new Texture2D(4, 4), new Texture2D(4, 4) };
		ResidePortalTexture portal = Make.Go("portal", menu.transform).AddComponent<ResidePortalTexture>();
		// The portal gets its own Camera and a blue renderer, both children of the portal object.
		portal.portalInputCamera = Make.Add<Camera>("portalInputCamera", portal.transform);
		portal.portalRenderer = Make.Mesh("portalRenderer", portal.transform, Prefabs.colors[2]);
		GameObject titleBackground = Make.Ui("titleBackground", menu.transform);
		titleBackground.AddComponent<TitlePickRandomBG>();
		// Three Image children, background0 to background2, sit under titleBackground with
		// TitlePickRandomBG.
		for (int i = 0; i < 3; i++) Make.Ui("background" + i, titleBackground.transform, typeof(Image));
		Make.Go("cameraEye", menu.transform).AddComponent<CameraEyePosition>();
		return menu;
	}

	static void Debug()
	{
		// The debug scene builds its own camera and EventSystem; it shares only the prefabs and
		// the Ship Database path with the menu builder.
		GameObject cam = Make.Go("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		Make.Add<EventSystem>("EventSystem");
		Make.Add<UIRaycastChecker>("UIRaycastChecker");

		// Both canvases carry a GraphicRaycaster and are sized to the screen as it was when the
		// scene was built.
		GameObject canvas = Make.Ui("debugCanvas", null, typeof(Canvas), typeof(GraphicRaycaster));
		((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		DebugCanvasUI debugCanvas = canvas.AddComponent<DebugCanvasUI>();
		debugCanvas.fpsGraph = Make.Ui("fpsGraph", canvas.transform).AddComponent<FrameTimeGraph>();
		debugCanvas.fpsGraph.frameBarPrefab = Prefabs.frameBar;
		debugCanvas.nativeLog = Make.Ui("nativeLog", canvas.transform, typeof(Text)).AddComponent<NativeLog>();

		GameObject screen = Make.Ui("debugScreen", null, typeof(Canvas), typeof(GraphicRaycaster));
		((RectTransform)screen.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		DebugActions debugActions = screen.AddComponent<DebugActions>();
		// Buttons are placed by local position: the toggle at (0, 800), and a row at y = 650 with
		// restore, clear prefs and clear achievements at x = -300, 0 and 300;
		// clearAchievementsButton starts hidden.
		Make.Button("debugToggleButton", screen.transform, debugActions, "Debug").transform.localPosition = new Vector3(0, 800, 0);
		debugActions.clearAchievementsButton = Make.Button("clearAchievementsButton", screen.transform, debugActions, "ClearAchievementsCache").gameObject;
		debugActions.clearAchievementsButton.transform.localPosition = new Vector3(300, 650, 0);
		debugActions.clearAchievementsButton.SetActive(false);
		BillingActions billing = screen.AddComponent<BillingActions>();
		Make.Button("restorePurchasesButton", screen.transform, billing, "RestorePurchases").transform.localPosition = new Vector3(-300, 650, 0);
		Make.Button("clearPrefsButton", screen.transform, billing, "ClearPrefs").transform.localPosition = new Vector3(0, 650, 0);
		TransitionActions transitionActions = screen.AddComponent<TransitionActions>();
		// The fixed argument "menu" goes through Make.Button's params into the persistent listener
		// for TransitionActions.Scene.
		Make.Button("backButton", screen.transform, transitionActions, "Scene", "menu").transform.localPosition = new Vector3(-400, 800, 0);
		Make.Ui("deviceInfo", screen.transform, typeof(Text)).AddComponent<DeviceInfo>().transform.localPosition = new Vector3(0, 500, 0);

		GameObject store = Make.Ui("purchaserTest", screen.transform);
		store.transform.localPosition = new Vector3(0, 250, 0);
		store.AddComponent<Purchaser>().shipDatabase = Resources.Load<ShipDatabase>("Ship Database");
		PurchaserTest test = store.AddComponent<PurchaserTest>();
		test.myText = Make.Label("myText", store.transform);
		test.shipList = Make.Label("shipList", store.transform);
		// buyButton is given no target, so it carries no persistent listener.
		test.buyButton = Make.Button("buyButton", store.transform);
		test.buyButton.transform.localPosition = new Vector3(300, 0, 0);

		// The rewards panel wires three screens to SPFInfoUI, all active at build time; the
		// register screen's input, hint and submit button point back to it through parentUI.
		GameObject rewards = Make.Ui("spfInfo", screen.transform);
		rewards.transform.localPosition = new Vector3(0, -400, 0);
		SPFInfoUI info = rewards.AddComponent<SPFInfoUI>();
		info.artifactsCount = Make.Label("artifactsCount", rewards.transform);
		info.lockedScreen = Make.Ui("lockedScreen", rewards.transform);
		Make.Label("lockedText", info.lockedScreen.transform, "COLLECT 5000 ARTIFACTS TO SIGN UP FOR REWARDS");
		Make.Button("cheatButton", info.lockedScreen.transform, info, "Cheat").transform.localPosition = new Vector3(300, 0, 0);
		info.createAccountScreen = Make.Ui("createAccountScreen", rewards.transform);
		SPFRegisterUI register = info.createAccountScreen.AddComponent<SPFRegisterUI>();
		register.parentUI = info;
		register.input = Make.Ui("emailInput", info.createAccountScreen.transform).AddComponent<InputField>();
		// Validate is wired, with no fixed arguments, to the input field's onValueChanged.
		register.input.onValueChanged.AddPersistentListener(register, "Validate");
		register.hintText = Make.Label("hintText", info.createAccountScreen.transform);
		register.submitButton = Make.Button("submitButton", info.createAccountScreen.transform, register, "Submit");
		register.submitButton.transform.localPosition = new Vector3(300, 0, 0);
		info.finishedScreen = Make.Ui("finishedScreen", rewards.transform);
		Make.Label("finishedText", info.finishedScreen.transform, "YOU ARE SIGNED UP FOR REWARDS");
		// debugResetButton sits under rewards, not under any of the three screens, so hiding one
		// of them leaves it in place.
		Make.Button("debugResetButton", rewards.transform, info, "DebugResetSPFAccount").transform.localPosition = new Vector3(0, -300, 0);
	}
}
