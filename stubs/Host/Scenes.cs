// The scenes Splash, Start and Play, built in code in place of the engine's scene files: the
// objects, names, tags, components, field values and button listeners that the scripts look up.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static class Scenes
	{
		public static void Build(string name)
		{
			switch (name)
			{
				case "Splash": Splash(); break;
				case "Start": Start(); break;
				case "Play": Play(); break;
				default: Debug.Log("no scene " + name); break;
			}
		}

		static void Splash()
		{
			Make.Camera();
			SplashScreen splash = Make.Obj("Splash", null).AddComponent<SplashScreen>();
			splash.prefabGeyser = Resources.Load<GameObject>("Prefabs/Geyser");
			splash.logoVelvenia = Make.Sprite("LogoVelvenia", splash.transform, 0, 0, "Sprites/Splash/logo_velvenia", 3);
			splash.logoLanlanex = Make.Sprite("LogoLanlanex", splash.transform, 0, 0, "Sprites/Splash/logo_lanlanex", 3);
			splash.logoLanlanex.gameObject.SetActive(false);
		}

		static void Start()
		{
			Make.Camera();
			Transform canvas = Make.Canvas("Canvas").transform;
			StartScreen start = Make.Obj("StartScreen", null).AddComponent<StartScreen>();
			start.bgImage = Make.Image("Background", canvas, 0, 0, 1280, 720);
			start.bgImage.raycastTarget = false;

			start.startScreen = Make.UI("Menu", canvas, 0, -80, 400, 400);
			Transform menu = start.startScreen.transform;
			Make.Button("Continue", menu, 0, 120, "btContinue", start, "ButtonClicked", "CONTINUE");
			Button disabled = Make.Button("ContinueDisabled", menu, 0, 120, "btContinueDisabled");
			disabled.interactable = false;
			start.btContinueDisabled = disabled.gameObject;
			Make.Button("NewGame", menu, 0, 40, "btNewGame", start, "ButtonClicked", "NEWGAME");
			Make.Button("Options", menu, 0, -40, "Settings", start, "ButtonClicked", "OPTIONS");

			start.creditsScreen = Make.UI("CreditsScreen", canvas, 0, 0, 1280, 720);
			string[] credits = { "Developed", "Code", "Music", "Art", "Thanks", "Powered" };
			for (int i = 0; i < credits.Length; i++) Make.Label(credits[i], start.creditsScreen.transform, 0, 200 - 70 * i);
			start.creditsScreen.SetActive(false);

			// the scene wires Credits to the script and to the panels
			Button creditsButton = Make.Button("Credits", menu, 0, -120, "btCredits", start, "ButtonClicked", "CREDITS");
			creditsButton.onClick.AddPersistentListener(start.creditsScreen, "SetActive", true);
			creditsButton.onClick.AddPersistentListener(start.startScreen, "SetActive", false);

			start.confirmationPanel = Make.Image("Confirmation", canvas, 0, 0, 1280, 720).gameObject;
			Make.Label("ConfirmTitle", start.confirmationPanel.transform, 0, 120);
			Make.Label("ConfirmDescription", start.confirmationPanel.transform, 0, 40);
			Make.Button("ConfirmYes", start.confirmationPanel.transform, -150, -100, "Yes", start, "OnClickYes");
			Make.Button("ConfirmNo", start.confirmationPanel.transform, 150, -100, "No", start, "OnClickNo");

			PauseScreen settings = Settings(canvas);
			start.pauseScreen = settings.gameObject;

			SuperiorBar bar = Make.UI("TopBar", canvas, 0, 320, 1280, 80).AddComponent<SuperiorBar>();
			bar.gcSprite = Resources.Load<Sprite>("Sprites/UI/gc");
			StarDisplay stars = Make.UI("StarDisplay", bar.transform, -400, 0, 300, 60).AddComponent<StarDisplay>();
			stars.stars = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < 5; i++) stars.stars.Add(Make.Image("Star" + i, stars.transform, -120 + 60 * i, 0, 50, 50, "Sprites/UI/star").gameObject);
			bar.starDisplay = stars.gameObject;
			bar.loginButton = Make.Button("Login", bar.transform, 120, 0, null, "LOGIN");
			bar.loginButton.onClick.AddPersistentListener(bar, "ButtonLogin");
			bar.achievButton = Make.Button("Achievements", bar.transform, 120, 0, null, "ACHIEVEMENTS").gameObject;
			bar.achievButton.GetComponent<Button>().onClick.AddPersistentListener(bar, "ButtonAchievement");
			bar.rankButton = Make.Button("Leaderboard", bar.transform, 370, 0, null, "LEADERBOARD").gameObject;
			bar.rankButton.GetComponent<Button>().onClick.AddPersistentListener(bar, "ButtonRaking");
			Button config = Make.Button("Config", bar.transform, 620, 0, null, "CONFIG");
			config.onClick.AddPersistentListener(bar, "ButtonConfig");
			config.onClick.AddPersistentListener(settings.gameObject, "SetActive", true);

			for (int i = 0; i < 3; i++) Make.Obj("Cloud", null).AddComponent<SpriteRenderer>().gameObject.AddComponent<Cloud>();
		}

		/// <summary>The settings screen, which pauses the game in play.</summary>
		static PauseScreen Settings(Transform canvas)
		{
			GameObject root = Make.UI("PauseScreen", canvas, 0, 0, 1280, 720);
			root.SetActive(false);
			PauseScreen p = root.AddComponent<PauseScreen>();
			p.colorGreen = new Color(0.3f, 0.85f, 0.2f);
			p.colorRed = new Color(0.9f, 0.2f, 0.2f);
			p.colorYellow = new Color(1f, 0.85f, 0.1f);
			p.colorDisable = new Color(0.5f, 0.5f, 0.5f);
			p.BG = Make.Image("BG", root.transform, 0, 0, 1280, 720).gameObject;
			Make.Image("Window", root.transform, 0, 0, 600, 560);
			p.title = Make.Label("Title", root.transform, 0, 240, false);
			p.crystalDisplay = Make.UI("CrystalDisplay", root.transform, 240, 240, 100, 40);
			p.crystalsText = Make.Label("PauseCrystals", p.crystalDisplay.transform, 0, 0, false);

			string[] ids = { "BGM", "SFX", "LANG", "TIMER" };
			Text[] texts = new Text[4];
			for (int i = 0; i < 4; i++)
			{
				Button b = Make.Button(ids[i], root.transform, 0, 150 - 80 * i, ids[i] + "Text", "");
				b.onClick.AddPersistentListener(p, "ButtonCliked", ids[i]);
				texts[i] = b.transform.GetChild(0).GetComponent<Text>();
			}
			p.bgmText = texts[0];
			p.sfxText = texts[1];
			p.languageText = texts[2];
			p.runTimerText = texts[3];
			Make.Label("MoreLanguagesSoon", root.transform, 270, -10);
			Button timerDisabled = Make.Button("TimerDisabled", root.transform, 0, -90, "TimerDisabledText", "");
			timerDisabled.interactable = false;
			Make.Label("UnlockOnFinish", timerDisabled.transform, 0, -30);
			p.runTimerDisabledButton = timerDisabled.gameObject;
			p.runTimerDisabledText = timerDisabled.transform.GetChild(0).GetComponent<Text>();
			Make.Button("OK", root.transform, 0, -220, null, "OK").onClick.AddPersistentListener(p, "ButtonCliked", "OK");

			p.sideMenu = Make.UI("SideMenu", root.transform, -450, 0, 260, 400);
			Make.Button("MENU", p.sideMenu.transform, 0, 120, null, "MENU").onClick.AddPersistentListener(p, "ButtonCliked", "MENU");
			Make.Button("Restart", p.sideMenu.transform, 0, 40, null, "RESTART").onClick.AddPersistentListener(p, "RestartGame");
			p.btAchievements = Make.Button("PauseAchievements", p.sideMenu.transform, 0, -40, null, "ACHIEVEMENTS");
			p.btAchievements.onClick.AddListener(UpUpSocial.ShowAchievements);
			p.btLeaderboards = Make.Button("PauseLeaderboard", p.sideMenu.transform, 0, -120, null, "LEADERBOARD");
			p.btLeaderboards.onClick.AddListener(UpUpSocial.ShowRanking);

			p.menuConfirmation = Make.Image("QuitConfirmation", root.transform, 0, 0, 1280, 720).gameObject;
			Make.Label("QuitConfirmTitle", p.menuConfirmation.transform, 0, 120);
			Make.Label("QuitConfirmDescription", p.menuConfirmation.transform, 0, 40);
			Make.Button("QuitYes", p.menuConfirmation.transform, -150, -100, "Yes", p, "QuitGame");
			Make.Button("QuitNo", p.menuConfirmation.transform, 150, -100, "No", p.menuConfirmation, "SetActive", false);
			return p;
		}

		static void Play()
		{
			Camera camera = Make.Camera();
			Transform hud = camera.transform;
			GameManager gm = Make.Obj("GameManager", null).AddComponent<GameManager>();
			gm.lifebar = Make.Obj("Lifebar", hud, -3.5f, 3.4f);
			Make.Sprite("back", gm.lifebar.transform, 0, 0, "Sprites/Play/lifebar_back");
			SpriteRenderer front = Make.Sprite("front", gm.lifebar.transform, 0, 0, "Sprites/Play/lifebar_front");
			front.transform.localScale = new Vector3(4, 0.3f, 1);
			gm.pauseButton = Make.Sprite("PauseButton", hud, 6, 3.4f, "Sprites/Play/pause", 0.6f).gameObject;
			Make.Obj("Buffs", hud, -6.5f, 2.8f);
			gm.DebugLevelsText = Make.TextMesh("DebugLevels", hud, -6.5f, 2f);
			gm.snowflakes = Make.Obj("Snowflakes", hud).AddComponent<ParticleSystem>();
			// In Unity, adding a ParticleSystem also adds its ParticleSystemRenderer by itself,
			// while here a renderer is added by hand.
			gm.snowflakes.gameObject.AddComponent<Renderer>();
			gm.DebugText = Make.Obj("DebugText", null).AddComponent<GUIText>();

			Background background = Make.Obj("Background", null).AddComponent<Background>();
			gm.bg0 = Make.Sprite("Background1", background.transform, 0, 0, "Sprites/Backgrounds/bg0", 16);
			gm.bg1 = Make.Sprite("Background2", background.transform, 16, 0, "Sprites/Backgrounds/bg0", 16);

			Transform canvas = Make.Canvas("Canvas").transform;
			gm.runTimer = Make.Label("RunTimer", Make.UI("RunTimerGroup", canvas, 0, 320, 200, 50).transform, 0, 0, false);
			GameObject pads = Make.UI("TouchPads", canvas, 0, 0, 1280, 720);
			gm.touch = Make.UI("Touch", pads.transform, 0, 0, 1280, 720);
			Make.Image("PadLeft", gm.touch.transform, -544, -180, 192, 360, "Sprites/Play/pad_left").raycastTarget = false;
			Make.Image("PadRight", gm.touch.transform, -320, -180, 256, 360, "Sprites/Play/pad_right").raycastTarget = false;
			Make.Image("PadJump", gm.touch.transform, 320, -180, 640, 360, "Sprites/Play/pad_jump").raycastTarget = false;

			gm.endingScreen = Make.UI("EndingScreen", canvas, 0, 0, 1280, 720);
			gm.endingScreenBG = Make.Image("EndingBG", gm.endingScreen.transform, 0, 0, 1280, 720, "Sprites/Play/ending");
			gm.pt_EndingScreenBG = Resources.Load<Sprite>("Sprites/Play/ending_pt");
			Make.Label("Reached", gm.endingScreen.transform, 0, 200);
			gm.endingClimbedTimes = Make.Label("ClimbedTimes", gm.endingScreen.transform, 0, 140, false);
			Make.Button("EndingMenu", gm.endingScreen.transform, 0, -250, null, "MENU").onClick.AddPersistentListener(gm, "QuitGame");
			gm.endingScreen.SetActive(false);

			gm.market = Market(canvas);
			PauseScreen pause = Settings(canvas);
			gm.pauseScreen = pause.gameObject;
			gm.market.configScreen = pause.gameObject;

			gm.loadingScreen = Make.Image("LoadingScreen", canvas, 0, 0, 1280, 720).gameObject;
			Make.Label("Loading", gm.loadingScreen.transform, 0, 0);
		}

		static Market Market(Transform canvas)
		{
			GameObject root = Make.UI("Market", canvas, 0, 0, 1280, 720);
			root.SetActive(false);
			Market m = root.AddComponent<Market>();
			Transform panel = Make.Image("MarketPanel", root.transform, 0, 0, 1280, 720).transform;
			Make.Label("MarketTitle", panel, 0, 300);
			string[] names = { "Speed", "Warmth", "Jump", "Stability" };
			m.button = new Button[4];
			m.levelsBarsGroups = new Transform[4];
			m.costTexts = new Text[4];
			m.boostOn = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				float y = 180 - 110 * i;
				m.button[i] = Make.Button("Button" + names[i], panel, -300, y, names[i], m, "ButtonBuyAtt", i);
				m.levelsBarsGroups[i] = Make.UI("Bars" + names[i], panel, 0, y, 300, 40).transform;
				for (int j = 0; j < 4; j++) Make.Image("Level" + j, m.levelsBarsGroups[i], -110 + 70 * j, 0, 60, 30, "Sprites/Market/bar");
				GameObject boost = Make.UI("BoostPanel" + names[i], panel, 0, y, 300, 40);
				Make.Label("Boost", boost.transform, 0, 0);
				m.boostOn[i] = Make.Image("BoostOn" + names[i], boost.transform, 120, 0, 40, 40, "Sprites/Market/boost_on").gameObject;
				boost.SetActive(false);
				m.costTexts[i] = Make.Label("Cost" + names[i], panel, 250, y, false);
			}
			m.redButtonSprite = Resources.Load<Sprite>("Sprites/Market/button_red");
			m.crystalsText = Make.Label("MarketCrystals", panel, 450, 300, false);
			Make.Button("Done", panel, 400, -300, null, "DONE").onClick.AddPersistentListener(m, "ButtonDone");
			Make.Button("MarketConfig", panel, -500, 300, null, "CONFIG").onClick.AddPersistentListener(m, "ButtonConfig");
			m.btAchievements = Make.Button("MarketAchievements", panel, -500, -300, null, "ACHIEVEMENTS");
			m.btAchievements.onClick.AddListener(UpUpSocial.ShowAchievements);
			m.btLeaderboards = Make.Button("MarketLeaderboard", panel, -250, -300, null, "LEADERBOARD");
			m.btLeaderboards.onClick.AddListener(UpUpSocial.ShowRanking);
			return m;
		}
	}
}
