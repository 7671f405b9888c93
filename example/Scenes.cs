// The example's scenes and prefabs, built in code in place of Unity's scene files: the objects, names,
// inspector fields, UI wiring and animator controllers that the scripts expect. Art and sound are named
// placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Each of these names is registered as a prefab built by Player, so a name must match what the
	/// scripts ask Engine for.
	/// </summary>
	static readonly string[] Players = { "Boy_Blue", "Boy_Red", "Boy_Yellow", "Girl_Blue", "Girl_Red", "Girl_Yellow" };

	public static void Add()
	{
		Engine.AddScene("MainScreen", MainScreen);
		// There is one scene per ELevelNames value, named by SettingsManager.LevelEnumToSceneName.
		// The foreach variable is fresh in each iteration, so each lambda builds its own level.
		foreach (ELevelNames level in Enum.GetValues(typeof(ELevelNames)))
			Engine.AddScene(SettingsManager.LevelEnumToSceneName(level), () => Level(level));
		Engine.AddScene("TestMyFacebook", () =>
		{
			GameObject test = MakeObject("FacebookTest");
			test.AddComponent<MyFacebookController>();
			test.AddComponent<TestMyFacebookController>();
		});
		Engine.AddScene("TempReset", () => MakeObject("TempReset").AddComponent<TempResetLevelManager>());
		// The Cloud prefab is registered here, before any scene is built, so MainScreen can fetch
		// it with Engine.Prefab. Its Fly state lasts 6 seconds at speed 1 and then sends
		// OnAnimationComplete; because the stub Animator advances by deltaTime times speed, a
		// speed of 3 ends it after 2 seconds.
		Engine.AddPrefab("Cloud", () =>
		{
			GameObject cloud = new GameObject("Cloud");
			cloud.AddComponent<Animator>().State("Fly", 6f, "OnAnimationComplete");
			cloud.AddComponent<CloudDestroyer>();
			return cloud;
		});
		// Each prefab lambda keeps its own name, so Boy_Red builds an object named Boy_Red.
		foreach (string name in Players)
			Engine.AddPrefab(name, () => Player(name));
	}

	/// <summary>
	/// The parent is set before activation, so passing active false creates a hidden object, which
	/// the scripts show later.
	/// </summary>
	static GameObject MakeObject(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static Text AddText(string name, GameObject parent, string text = "")
	{
		Text label = MakeObject(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Each button object also gets an Image, and the click action is added to onClick, the same
	/// event that Program.Click invokes.
	/// </summary>
	static Button AddButton(string name, GameObject parent, Action onClick)
	{
		GameObject go = MakeObject(name, parent);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// The group and the starting value are set before the listener is added, so setting the
	/// starting value cannot call onValueChanged.
	/// </summary>
	static Toggle AddToggle(string name, GameObject parent, bool on, Action<bool> onValueChanged, ToggleGroup group = null)
	{
		Toggle toggle = MakeObject(name, parent).AddComponent<Toggle>();
		if (group != null)
			toggle.group = group;
		toggle.isOn = on;
		toggle.onValueChanged.AddListener(onValueChanged);
		return toggle;
	}

	/// <summary>
	/// Idle is the default state and never ends, since its length is 0. The show and hide triggers
	/// work from any state. Show runs 0.5 seconds and then rests in Shown; Hide runs 0.5 seconds
	/// and then returns to Idle. Both send OnWindowClosed to the window when they end.
	/// </summary>
	static Animator AddWindowAnimator(GameObject window)
	{
		return window.AddComponent<Animator>().State("Idle").State("Show", 0.5f, "OnWindowClosed", "Shown").State("Shown")
			.State("Hide", 0.5f, "OnWindowClosed", "Idle").On("show", "Show").On("hide", "Hide");
	}

	/// <summary>
	/// Both the main screen and every level use this builder. Yes calls the controller's quit
	/// handler, and No calls its Hide.
	/// </summary>
	static GameObject AddQuitWindow()
	{
		GameObject window = MakeObject("QuitWindow");
		QuitWindowController controller = window.AddComponent<QuitWindowController>();
		AddWindowAnimator(window);
		controller.MessageTextbox = AddText("QuitMessage", window);
		AddButton("QuitYesButton", window, controller.OnQuitBtnClick);
		AddButton("QuitNoButton", window, controller.Hide);
		return window;
	}

	public static void MainScreen()
	{
		GameObject main = MakeObject("MainController");
		UIMainController controller = main.AddComponent<UIMainController>();
		// The menu music sits on MainController and loops from the start; the More window is
		// handed this same source below.
		AudioSource music = main.AddComponent<AudioSource>();
		music.clip = new AudioClip("MenuMusic");
		music.loop = true;
		music.Play();

		// Only MainScreen starts active. The Shop, More and LevelSelect screens are built inactive
		// for the controller to show.
		controller.MainScreen = MakeObject("MainScreen");
		AddButton("PlayButton", controller.MainScreen, controller.OnMainScrPlayBtnClick);
		AddButton("ShopButton", controller.MainScreen, controller.OnMainScrShopBtnClick);
		AddButton("MoreButton", controller.MainScreen, controller.OnMainScrMoreBtnClick);
		// The back button has no parent, so it stays at the root whatever screen is shown.
		controller.BackButton = AddButton("BackButton", null, controller.OnBackButtonClick);
		controller.QuitWindow = AddQuitWindow();
		// One PurchasingSystem serves the character handler, the power-ups window and all five
		// level panels.
		PurchasingSystem purchasing = MakeObject("PurchasingSystem").AddComponent<PurchasingSystem>();

		// Shop: characters and shirts, power-ups
		controller.ShopScreen = MakeObject("ShopScreen", null, false);
		UIShopWindowController shop = controller.ShopScreen.AddComponent<UIShopWindowController>();
		AddButton("PlayerTabButton", controller.ShopScreen, shop.OnPlayerBtnClick);
		AddButton("PowerUpsTabButton", controller.ShopScreen, shop.OnPowerUpsBtnClick);
		shop.BarTopPlayer = MakeObject("BarTopPlayer", controller.ShopScreen);
		// Of the four top bars, only BarTopPlayer starts active.
		shop.BarTopPowerUps = MakeObject("BarTopPowerUps", controller.ShopScreen, false);
		shop.BarTopUpgrades = MakeObject("BarTopUpgrades", controller.ShopScreen, false);
		shop.BarTopBank = MakeObject("BarTopBank", controller.ShopScreen, false);

		shop.CharacterSelectWindow = MakeObject("CharacterSelectWindow", controller.ShopScreen);
		CharacterSelectionHandler characters = shop.CharacterSelectWindow.AddComponent<CharacterSelectionHandler>();
		characters._purchasingSystemInst = purchasing;
		characters.BuyButtonImage = new Sprite("BuyButton");
		characters.PurchasedImage = new Sprite("Purchased");
		// The triggers 1 and 2 switch the character to Boy and Girl from any state. The int
		// parameter color is only declared, so it shows in parameters; no transition here depends
		// on it.
		MakeObject("Character", shop.CharacterSelectWindow).AddComponent<Animator>().State("Boy").State("Girl")
			.On("1", "Boy").On("2", "Girl").Parameter("color", AnimatorControllerParameterType.Int);
		AddButton("CharacterNextButton", shop.CharacterSelectWindow, characters.OnCharacterSelectNextBtnClick);
		AddButton("CharacterPrevButton", shop.CharacterSelectWindow, characters.OnCharacterSelectPrevBtnClick);
		ToggleGroup shirts = shop.CharacterSelectWindow.AddComponent<ToggleGroup>();
		// Three shirt toggles share one group, and only ShirtBlue starts on. Each listener passes
		// its toggle's index whatever the new value, so ShirtRed always calls
		// OnShirtColorBtnClick(1).
		characters.ColorSelectionToggles = new[] { "ShirtBlue", "ShirtRed", "ShirtYellow" }
			.Select((name, i) => AddToggle(name, shop.CharacterSelectWindow, i == 0, on => characters.OnShirtColorBtnClick(i), shirts)).ToArray();
		characters.BuyButton = AddButton("CharacterBuyButton", shop.CharacterSelectWindow, characters.OnBuyBtnClick);
		// The BUY label is a child of the buy button.
		AddText("BuyLabel", characters.BuyButton.gameObject, "BUY");

		shop.PowerUpsWindow = MakeObject("PowerUpsWindow", controller.ShopScreen, false);
		UIPowerUpsWindowController powerUps = shop.PowerUpsWindow.AddComponent<UIPowerUpsWindowController>();
		powerUps._purchasingSystemInst = purchasing;
		powerUps.PowerUpsImageHolder = MakeObject("PowerUpImage", shop.PowerUpsWindow).AddComponent<Image>();
		powerUps.AvailabelPowerUpsLbl = AddText("PowerUpCountLabel", shop.PowerUpsWindow);
		// The two power-ups are Shield and then Magnet, in that order.
		powerUps.PowerUpsUIData = new[] {
			new SPowerUPUI { PowerUpType = EPowerUpsIndex.Shield, Image = new Sprite("Shield") },
			new SPowerUPUI { PowerUpType = EPowerUpsIndex.Magnet, Image = new Sprite("Magnet") } };
		AddButton("PowerUpNextButton", shop.PowerUpsWindow, powerUps.OnPowerUpSelectNextBtn);
		AddButton("PowerUpBackButton", shop.PowerUpsWindow, powerUps.OnPowerUpSelectBackBtn);
		powerUps.BuyButton = AddButton("PowerUpBuyButton", shop.PowerUpsWindow, powerUps.OnBuyBtnClick);
		powerUps.BuyButtonImage = new Sprite("BuyButton");
		powerUps.PurchasedImage = new Sprite("Purchased");

		// More: settings and links
		controller.MoreScreen = MakeObject("MoreScreen", null, false);
		UIMoreWindowController more = controller.MoreScreen.AddComponent<UIMoreWindowController>();
		more.UIBackgroundMusicSource = music;
		// Both the effects toggle and the sound toggle start on.
		more.EffectsToggleButton = AddToggle("EffectsToggle", controller.MoreScreen, true, more.OnEffectsBtnValueChange);
		more.SoundToggleButton = AddToggle("SoundToggle", controller.MoreScreen, true, more.OnSoundBtnValueChange);
		AddButton("RateButton", controller.MoreScreen, more.OnRateAppBtnClick);
		AddButton("FollowFacebookButton", controller.MoreScreen, more.OnFollowUsFBBtnClick);
		AddButton("FollowTwitterButton", controller.MoreScreen, more.OnFollowUsTwitterBtnClick);
		AddButton("OtherAppsButton", controller.MoreScreen, more.OnOtherAppsBtnClick);

		// Level select: one panel a level
		controller.LevelSelectScreen = MakeObject("LevelSelectScreen", null, false);
		UILevelSelectWinController levelSelect = controller.LevelSelectScreen.AddComponent<UILevelSelectWinController>();
		// next steps Start, Transition1, Transition2, Transition3, and prev walks back the same
		// way. next in Transition3 or prev in Start matches no transition.
		controller.LevelSelectScreen.AddComponent<Animator>().State("Start").State("Transition1").State("Transition2").State("Transition3")
			.On("next", "Transition1", "Start").On("next", "Transition2", "Transition1").On("next", "Transition3", "Transition2")
			.On("prev", "Transition2", "Transition3").On("prev", "Transition1", "Transition2").On("prev", "Start", "Transition1");
		levelSelect.PrevButtonInst = AddButton("PrevButton", controller.LevelSelectScreen, levelSelect.OnPrevBtnClick);
		levelSelect.NextButtonInst = AddButton("NextButton", controller.LevelSelectScreen, levelSelect.OnNextBtnClick);
		// LevelPanel n gets the ELevelNames value n - 1, so LevelPanel3 holds value 2. Each panel
		// carries a lock image, an unlock button, a pickups label and a background level button.
		for (int n = 1; n <= 5; n++)
		{
			UILevelSelectPannelHandler panel = MakeObject("LevelPanel" + n, controller.LevelSelectScreen).AddComponent<UILevelSelectPannelHandler>();
			panel.LevelName = (ELevelNames)(n - 1);
			panel.PurchasingSystemInst = purchasing;
			panel.LevelLockedImage = MakeObject("LockImage" + n, panel.gameObject).AddComponent<Image>();
			panel.UnlockButton = AddButton("UnlockButton" + n, panel.gameObject, panel.OnUnlockLevelBtnClick);
			panel.lblCurrentCollectedCollectables = AddText("PickupsLabel" + n, panel.gameObject);
			AddButton("LevelButton" + n, panel.gameObject, panel.OnBackgroundButtonClick);
		}

		// Decorations
		GameObject clouds = MakeObject("Clouds");
		RandomCloudSpawner spawner = clouds.AddComponent<RandomCloudSpawner>();
		// The second spawn point sits at (0, 2); the first keeps its starting position.
		spawner.SpawnPoints = new[] { MakeObject("CloudSpawnPoint1", clouds).transform, MakeObject("CloudSpawnPoint2", clouds).transform };
		spawner.SpawnPoints[1].position = new Vector3(0f, 2f);
		spawner.CloudData = new[] { new CloudSpawnData { CloudPrefab = Engine.Prefab("Cloud"), AnimSpeed = 3f } };
		GameObject mascot = MakeObject("Mascot");
		// Start lasts 2 seconds. When it ends, the int parameter trigger picks Animation i for
		// value i (0 when unset), and each animation returns to Start after 1 second.
		// TotalTriggers is 3 to match those three states: a value of 2 plays Animation2.
		Animator mascotAnimator = mascot.AddComponent<Animator>().State("Start", 2f);
		for (int i = 0; i < 3; i++)
			mascotAnimator.State("Animation" + i, 1f, null, "Start").OnEnd("Start", "trigger", i, "Animation" + i);
		mascot.AddComponent<RandomAnimationTrigger>().TotalTriggers = 3;
		GameObject bird = MakeObject("Bird");
		// The trigger named trigger moves the bird from Start to Fly, which returns to Start after
		// 1 second.
		bird.AddComponent<Animator>().State("Start").State("Fly", 1f, null, "Start").On("trigger", "Fly", "Start");
		bird.AddComponent<RandomTimedAnimTrigger>();
	}

	static GameObject Player(string name)
	{
		GameObject player = new GameObject(name);
		MyRunController run = player.AddComponent<MyRunController>();
		// tapToStart is set so the run waits for a tap.
		run.tapToStart = true;
		run.jumpSFX = new AudioClip("Jump");
		run.deathSFX = new AudioClip("Death");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 1f);
		player.AddComponent<AudioSource>();
		// The Death trigger works from any state; Run is the default state.
		run.animator = player.AddComponent<Animator>().State("Run").State("Death").On("Death", "Death");
		run.ShieldPowerupEffect = MakeObject("ShieldPowerupEffect", player).AddComponent<ParticleSystem>();
		// The shield effect object starts active, while the magnet effect object starts inactive.
		run.MagnetPowerUpEffect = MakeObject("MagnetPowerUpEffect", player, false).AddComponent<PointEffector2D>();
		return player;
	}

	/// <summary>
	/// The box is centred at (x, y) with a collider width by height in size; trigger boxes report
	/// overlaps instead of blocking.
	/// </summary>
	static GameObject AddBox(string name, string tag, float x, float y, float width, float height, bool isTrigger = false)
	{
		GameObject box = MakeObject(name);
		box.tag = tag;
		box.transform.position = new Vector3(x, y);
		BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(width, height);
		collider.isTrigger = isTrigger;
		return box;
	}

	// A level: the player runs right from x 0 over diamonds, past the snatcher, to one obstacle and the end point.
	static void Level(ELevelNames level)
	{
		GameObject manager = MakeObject("GameManager");
		MyGameManager game = manager.AddComponent<MyGameManager>();
		manager.AddComponent<AudioSource>();
		game.backGroundMusic = new AudioClip("LevelMusic");
		game.LevelClear = new AudioClip("LevelClear");
		game.BoyUIBarSprite = new Sprite("BoyBar");
		game.GirlUIBarSprite = new Sprite("GirlBar");
		game.LevelTime = 120f;
		game.maxJumpCount = 1;

		// Each level places ten more diamonds than its pass threshold, 0.25 apart from x 2, with
		// the obstacle and end point after them. A threshold of 20 gives 30 diamonds from x 2 to
		// 9.25, the obstacle at 12.5 and the end at 16.5. The last diamond, at 1.75 + 0.25 d,
		// always stays left of the obstacle at 5 + 0.25 d.
		int diamonds = SettingsManager.CollectablesToPassLevel(level) + 10;
		float obstacleX = 5f + 0.25f * diamonds;
		game.PlayerSpawnPoint = MakeObject("PlayerSpawnPoint").transform;
		// The player starts a little above the ground, whose top is at y 0.
		game.PlayerSpawnPoint.position = new Vector3(0f, 0.6f);
		game.GameEndPoint = MakeObject("GameEndPoint").transform;
		game.GameEndPoint.position = new Vector3(obstacleX + 4f, 0f);

		GameObject ui = MakeObject("GameUI");
		// The shield button calls PowerUpBtnClick(0) and the magnet button calls
		// PowerUpBtnClick(1).
		game.GameUI = new SGameUI {
			TimerLabel = AddText("TimerLabel", ui),
			CollectedDiamondsLabel = AddText("DiamondsLabel", ui),
			EnergyBarTop = MakeObject("EnergyBar", ui).AddComponent<Image>(),
			NoOfPowerUpAvailable = new[] {
				AddButton("ShieldButton", ui, () => game.PowerUpBtnClick(0)),
				AddButton("MagnetButton", ui, () => game.PowerUpBtnClick(1)) } };
		// The energy bar starts 160 wide, which Show prints as width=160.
		game.GameUI.EnergyBarTop.rectTransform.sizeDelta = new Vector2(160f, 20f);
		foreach (Button button in game.GameUI.NoOfPowerUpAvailable)
			AddText(button.gameObject.name + "Count", button.gameObject);
		AddButton("JumpButton", ui, game.OnJumpButtonClick);
		game.PlayerBarShowOffImage = MakeObject("PlayerBar", ui).AddComponent<Image>();

		game.InstructionWindow = MakeObject("InstructionWindow");
		UIInstructionWindowController instructions = game.InstructionWindow.AddComponent<UIInstructionWindowController>();
		AddWindowAnimator(game.InstructionWindow);
		instructions.lblMaxCollectables = AddText("BestLabel", game.InstructionWindow);
		AddButton("StartButton", game.InstructionWindow, instructions.OnStartButtonClick);
		AddButton("InstructionMainMenuButton", game.InstructionWindow, instructions.OnMainMenuButtonClick);

		// The start counter is built inactive. Once shown, its Count state runs 3 seconds and then
		// sends OnAnimationComplete to the same object.
		game.StartGameCounter = MakeObject("StartGameCounter", null, false);
		game.StartGameCounter.AddComponent<StartCounterController>().gameManagerInstance = game;
		game.StartGameCounter.AddComponent<Animator>().State("Count", 3f, "OnAnimationComplete");

		game.QuitWindow = AddQuitWindow();

		game.PowerupPurchaseAlertWindow = MakeObject("PowerupPurchaseAlertWindow");
		PurchasePowerupWinController alert = game.PowerupPurchaseAlertWindow.AddComponent<PurchasePowerupWinController>();
		AddWindowAnimator(game.PowerupPurchaseAlertWindow);
		alert.MessageTextbox = AddText("AlertMessage", game.PowerupPurchaseAlertWindow);
		AddButton("AlertShopButton", game.PowerupPurchaseAlertWindow, alert.OnMainMenuBtnClick);
		AddButton("AlertCloseButton", game.PowerupPurchaseAlertWindow, alert.Hide);

		game.ShareWindow = MakeObject("ShareWindow");
		ShareWindowController share = game.ShareWindow.AddComponent<ShareWindowController>();
		// The share window carries its own MyFacebookController, which initializes FB in its
		// Awake.
		share.FacebookController = game.ShareWindow.AddComponent<MyFacebookController>();
		AddWindowAnimator(game.ShareWindow);
		share.MessageText = AddText("ShareMessage", game.ShareWindow);
		share.ContinueButton = AddButton("ContinueButton", game.ShareWindow, share.ContinueBtnClick);
		share.CloseButton = AddButton("CloseButton", game.ShareWindow, share.CloseBtnClick);
		AddButton("ShareMainMenuButton", game.ShareWindow, share.MainMenuBtnClick);
		// Sharing on Facebook starts on.
		share.ShareOnFacebookToggle = AddToggle("ShareOnFacebookToggle", game.ShareWindow, true, share.ShareOnFacebook);

		// Both result objects start hidden.
		game.LevelFailed = MakeObject("LevelFailed", null, false);
		game.LevelCompleted = MakeObject("LevelCompleted", null, false);

		// The ground spans x from -10 to 210, with its top at y 0.
		AddBox("Ground", Tags.GroundTag, 100f, -0.5f, 220f, 1f);
		for (int i = 0; i < diamonds; i++)
			AddBox("Diamond", Tags.CoinTag, 2f + 0.25f * i, 0.5f, 0.2f, 0.2f, true).AddComponent<CoinController>();
		// The snatcher is a trigger box at x 8, tagged Untagged. Its hand's trigger moves it from
		// Idle to Snatch.
		GameObject snatcher = AddBox("Snatcher", "Untagged", 8f, 1.5f, 0.5f, 1.5f, true);
		snatcher.AddComponent<SnatcherController>();
		MakeObject("SnatcherHand", snatcher).AddComponent<Animator>().State("Idle").State("Snatch").On("trigger", "Snatch");
		// The obstacle is 0.5 tall and centred at y 0.25, so it sits on the ground.
		AddBox("Obstacle", Tags.ObstacleTag, obstacleX, 0.25f, 0.3f, 0.5f);

		GameObject torch = MakeObject("Torch");
		torch.AddComponent<SpriteRenderer>();
		SpriteLoaderAndAnimator torchSprites = torch.AddComponent<SpriteLoaderAndAnimator>();
		torchSprites.SpriteMappingData = new[] { new Sprite("Torch0"), new Sprite("Torch1"), new Sprite("Torch2") };
		// Burn names itself as its next state, so it loops every 0.6 seconds. The curve's share t,
		// from 0 up to under 1, picks sprite (int)(t * 3): t 0.5 gives Torch1.
		torch.AddComponent<Animator>().State("Burn", 0.6f, null, "Burn", t => torchSprites.CurrentSpriteIndex = (int)(t * 3));
	}
}
