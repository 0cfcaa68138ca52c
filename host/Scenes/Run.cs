// Scene 2, the run: GameGod and everything it dereferences, two Players (the second inactive until
// a 2-player run shows it), the chick pool, the section already in the scene (Sections.cs), the
// air-drop crate, the enemy UFOs, the HUD with the pause button, and the pause, continue and box
// dialogs' objects by the names InGameMenus acts on. The world camera looks at the plane z = WorldZ;
// the GUI sits far off, seen by guiCamera (and menuCamera, whose mask the pause clears).
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	static readonly Vector3 GuiAt = new Vector3(500, 500, 0);

	static void RunScene()
	{
		// The layer collision matrix: players pass through each other, the rescue ships (9), saved chicks (11)
		// and the air-drop crate's body (12; its HelpKit trigger picks it up); chicks (24) are picked up by the
		// players' triggers, so one that can't be taken (a chick already carried) doesn't stop the run.
		Physics.IgnoreLayerCollision(16, 16);
		Physics.IgnoreLayerCollision(16, 9);
		Physics.IgnoreLayerCollision(16, 11);
		Physics.IgnoreLayerCollision(16, 12);
		Physics.IgnoreLayerCollision(16, 24);
		for (int i = 0; i < 32; i++)	// a coin section's end (17) answers the players' triggers only
			if (i != 29 && i != 30) Physics.IgnoreLayerCollision(17, i);

		Camera world = Cam("Main Camera", 1.6f, ~(1 << GuiLayer), "MainCamera");
		world.transform.position = new Vector3(SectionStartX + 1, 0, -10);
		Camera gui = Cam("GUI Camera", 5, 1 << GuiLayer, depth: 1);
		gui.transform.position = GuiAt + new Vector3(0, 0, -10);
		Camera menus = Cam("Menu Camera", 5, 1 << GuiLayer, depth: 2);
		menus.transform.position = gui.transform.position;

		// GameGod first: its Awake must run before every Awake and OnEnable that reads GameGod.instance.
		GameGod god = Obj("GameGod").Add<GameGod>();
		god.theCamera = world.transform;
		god.cameraOptions = world;
		god.guiCamera = gui;
		god.menuCamera = menus;
		god.allSound = world.gameObject.Add<AudioListener>();
		god.cameraZoom = 1.6f;
		god.audioSource = Audio(god.gameObject);
		god.audioSource.clip = Sound("gameMusic");
		god.audioSource.loop = true;
		god.stopMusic = Sound("stopMusic");
		god.explosionSound = Sound("explosion");

		Transform hud = Obj("HUD", null, GuiAt.x, GuiAt.y, 0, GuiLayer).transform;
		RunHud(god, hud);
		god.player1 = RunPlayer(god, 1, god.player1GUI, new Vector3(PlanetSpots[0].x, 0.62f, WorldZ));
		god.player2 = RunPlayer(god, 2, god.player2GUI, new Vector3(PlanetSpots[0].x, -0.62f, WorldZ));
		god.player2.gameObject.Off();
		god.player2GUI.gameObject.Off();
		RunChicks(god);
		RunBackdrop(god);
		RunDialogs(god, hud);
		RunEnemies(god);
		RunCrate(god);
		RunOffers(god, hud);
		// The shop planet's art, which NewSection hangs over each later section's first planet, and the
		// in-run store (tagged "Shop"), which GameGod.Awake finds and switches off.
		god.theShop = ShopBuilding();
		StoreUI(-1000, true);
		// The section in the scene has no shop, so the shop never goes down with it when the tutorial or a
		// saved run's section replaces it at Start.
		god.section = PlanetSection(false);
		god.section.noStore = true;
	}

	/// <summary>The HUD: pause buttons, both players' counters, the rent-car rect, the red alert,
	/// difficulty, legend, mission popup and the black and loading layers.</summary>
	static void RunHud(GameGod god, Transform hud)
	{
		god.pause1 = Button("Pause1", hud, 6.5f, 4.3f);
		god.pause2 = Button("Pause2", hud, 6.5f, 4.3f);
		god.player1GUI = Obj("Player1GUI", hud, -6.5f, 4.3f, 0, GuiLayer).transform;
		god.player2GUI = Obj("Player2GUI", hud, 1.5f, 4.3f, 0, GuiLayer).transform;
		god.rentCarBtn = Obj("RentCar", hud, -6.5f, -4, 0, GuiLayer).transform;
		god.rentCarLt = Obj("rentCarLt", god.rentCarBtn, -0.5f, 0.5f, 0, GuiLayer);
		god.rentCarRb = Obj("rentCarRb", god.rentCarBtn, 0.5f, -0.5f, 0, GuiLayer);
		god.tipHitLs = new Transform[0];
		god.tipHitRs = new Transform[0];
		god.redAlert = Art("redAlert", hud, 0, 3).gameObject;
		Clips(god.redAlert, Clip("shipAlert", 1));
		god.redAlert.Off();
		god.difText = Text("Difficulty", hud, "", 0, 4.6f);
		god.difMat = Art("difficultyMark", hud, -1, 4.6f);
		god.difScale = new[] { "Easy", "Easy+", "Normal", "Normal+", "Hard", "Hard+", "Crazy", "Crazy+", "Insane" };
		god.difColors = new Color[9];
		god.legend = Obj("Legend", hud, 0, -3.5f, 0, GuiLayer).Add<Legend>();
		god.legend.myRenderer = Art("legendBack", god.legend.transform);
		god.legend.myText = Text("LegendText", god.legend.transform);
		god.legend.myTextRender = god.legend.myText.GetComponent<MeshRenderer>();
		god.missions = Obj("Missions", hud, 0, 2, 0, GuiLayer).Add<Missions>();
		god.missions.popup = Obj("MissionPopup", god.missions.transform, 0, 0, 0, GuiLayer);
		god.missions.popupText = Text("MissionDone", god.missions.popup.transform);
		god.missions.popup.Off();
		god.blackLayer = Art("blackLayer", hud, 0, 0).gameObject.Off();
		god.loadingText = Text("LoadingText", hud, "Loading...", 0, -1).gameObject.Off();
		god.loading2 = Text("Loading2", hud, "Loading...", 0, -1).gameObject.Off();
	}

	/// <summary>A player: root on layer 16 (rigid body, solid sphere), art with "run" and "jump", a
	/// trigger child on layer 29 or 30, counters under its GUI, placed above a planet.</summary>
	static Player RunPlayer(GameGod god, int n, Transform gui, Vector3 at)
	{
		GameObject g = Obj("Player" + n, null, at.x, at.y, at.z, 16);
		g.transform.localScale = Vector3.one * 0.25f;
		Player p = g.Add<Player>();
		p.myTransform = g.transform;
		p.myCollider = g.Add<SphereCollider>();
		p.myRigidbody = Body(g, false);
		p.myAnimation = Obj("art" + n, g.transform, 0, 0, 0, 16);
		p.myRenderers = new Renderer[] { p.myAnimation.Add<MeshRenderer>() };
		Clips(p.myAnimation, Clip("run", 0.6f), Clip("jump", 0.6f));
		Obj("trigger" + n, g.transform, 0, 0, 0, 28 + n).Add<SphereCollider>().isTrigger = true;
		p.tutArrow = Art("tutArrow", g.transform, 1, 0).gameObject;
		p.heartsText = Text("Hearts" + n, gui, "", 0, 0);
		p.coinsText = Text("Coins" + n, gui, "", 1.5f, 0);
		p.chicksText = Text("Chicks" + n, gui, "", 3, 0);
		return p;
	}

	/// <summary>The chick pool (4 chicks, out of play above the world) and 4 hairs named hair1..hair4.</summary>
	static void RunChicks(GameGod god)
	{
		god.hairHolder = Obj("Hairs", null, 0, 200, WorldZ).transform;
		god.chickHairs = new Transform[4];
		for (int i = 0; i < 4; i++) god.chickHairs[i] = Art("hair" + (i + 1), god.hairHolder, i).transform;
		god.spaceChicks = new SpaceChick[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject g = Obj("Chick" + i, null, -45 + i, 100, WorldZ, 24);
			g.transform.localScale = Vector3.one * 0.2f;
			g.Add<SphereCollider>().radius = 0.45f;
			g.Add<MeshRenderer>();
			Body(g, false);
			SpaceChick c = god.spaceChicks[i] = g.Add<SpaceChick>();
			c.gamegod = god;
			c.myTransform = g.transform;
			c.myAnimation = Obj("chickArt", g.transform);
			Clips(c.myAnimation, Clip("help"), Clip("Hurt"), Clip("Hold"), Clip("run"), Clip("run2"));
			c.myArt = c.myAnimation.transform;
			c.chickHead = Obj("chickHead", g.transform, 0, 0.4f).transform;
			c.helpBalloon = Art("helpBalloon", g.transform, 0, 1.2f).transform;
			c.myShadow = Obj("chickShadow", g.transform, 0, -0.5f).transform;
			c.shadow = c.myShadow.gameObject.Add<ShadowObject>();
			c.fakeParent = Obj("chickHolder", g.transform).transform;
			c.love = Obj("love", g.transform).Add<ParticleSystem>();
		}
	}

	/// <summary>What GameGod scrolls and tints: materials, parallax layers, particles, the arrow, limits.</summary>
	static void RunBackdrop(GameGod god)
	{
		god.sectionStart = Obj("SectionStart", null, SectionStartX, 0, WorldZ).transform;
		god.levelLimit = new[] { Obj("LevelTop").transform, Obj("LevelBottom").transform };
		god.arrowT = Art("Arrow", null, 0, 100).transform;
		god.arrowT.position = new Vector3(0, 100, WorldZ - 0.5f);
		god.rotationMaterials = new Material[0];
		god.asteroidrotation = Mat("asteroids");
		god.atmosphere = Mat("atmosphere");
		god.nebulaParallax = Mat("nebula");
		god.parallax1mat = Mat("parallax1");
		god.parallax2mat = Mat("parallax2");
		god.trail = Mat("trail");
		Transform back = Obj("Backdrop", null, 0, 0, 20).transform;
		god.nebulaParallaxRenderer = Art("nebulaSun", back);
		god.parallaxLayer = Obj("Parallax1", back).transform;
		god.parallaxLayer2 = Obj("Parallax2", back).transform;
		god.backGround = Obj("Background", back).transform;
		god.sunLight = Obj("SunLight", back).Off();
		god.spaceColors = new Color[9];
		for (int i = 0; i < 9; i++) god.spaceColors[i] = new Color(0.1f * i, 0.05f, 0.2f);
		god.starField = Obj("StarField", back).Add<ParticleEmitter>();
		god.highSpeed = Obj("HighSpeed", back).Add<ParticleEmitter>();
		god.liquidParticles = Obj("Liquid").Add<ParticleSystem>();
		god.powG = Obj("Pow");
		god.powT = god.powG.transform;
		Clips(god.powG, Clip("pow")).playAutomatically = false;
		god.boom = Obj("Boom");
		god.boomT = god.boom.transform;
		god.killCounter = Obj("KillCounter").Add<KillCounter>();
		ShadowGod shadows = Obj("ShadowGod").Add<ShadowGod>();
		shadows.shadowSlots = new ShadowCaster[4];	// one for each chick of the pool
		for (int i = 0; i < 4; i++)
		{
			GameObject slot = Obj("shadow" + i, shadows.transform);
			slot.Add<MeshFilter>();
			ShadowCaster caster = shadows.shadowSlots[i] = slot.Add<ShadowCaster>();
			caster.myTransform = slot.transform;
			caster.myMaterial = Mat("shadow");
		}
		shadows.sun = Obj("sun").transform;
		god.shadowGod = shadows;

		god.letter = Obj("Letter", null, 0, 100, WorldZ).Add<Letter>();
		god.letter.myTransform = god.letter.transform;
		god.letter.transform.localScale = Vector3.one * 0.25f;
		god.letter.gameObject.Add<SphereCollider>().isTrigger = true;
		GameObject letterArt = Obj("letterArt", god.letter.transform);
		Clips(letterArt, Clip("letterAnim"), Clip("letterAnim2")).playAutomatically = false;
		god.letter.theGroup = new[] { letterArt };
		god.letter.letext = Text("LetterText", letterArt.transform);
		god.letter.icon = Art("letterIcon", letterArt.transform);
		god.letter.mats = new Material[27];
		for (int i = 0; i < 27; i++) god.letter.mats[i] = Mat("letter" + i);
		god.letter.buttonTap = Sound("letterTap");
	}

	/// <summary>Pause menu, continue, box and buy dialogs: the objects GameGod and InGameMenus reach, with
	/// their buttons on layer 28 by the names InGameMenus acts on (what they do is the menus' work).</summary>
	static void RunDialogs(GameGod god, Transform hud)
	{
		god.uiManager = god.gameObject.Add<GameUIEventManager>();
		god.uiManager.guiCamera = god.guiCamera;
		god.menuGod = Obj("InGameMenus").Add<InGameMenus>();
		god.menuGod.guiCamera = god.guiCamera;
		god.menuGod.buttonTap = Sound("buttonTap");

		god.pauseTransform = Obj("Pause", hud, 0, 0, -1, GuiLayer).transform;
		god.pauseMenu = Obj("PauseMenu", god.pauseTransform, 0, 0, 0, GuiLayer);
		Clips(god.pauseMenu, Clip("pauseIn")).playAutomatically = false;
		god.pauseTip = Text("PauseTip", god.pauseMenu.transform, "", 0, 2.5f);
		god.tips = new[] { "Carry the chicks to the rescue ship." };
		god.missions.listToShow = new TextMesh[4];
		for (int i = 0; i < 4; i++) god.missions.listToShow[i] = Text("PauseObjective" + (i + 1), god.pauseMenu.transform, "", 0, 1.5f - 0.6f * i);
		god.pauseMenu.Off();
		god.pauseButton1 = Button("Resume", god.pauseTransform, -2, -2).Off();
		god.pauseButton2 = Button("Retry", god.pauseTransform, 0, -2).Off();
		god.pauseButton3 = Button("Menu", god.pauseTransform, 2, -2).Off();

		god.continueGift = Dialog("ContinueGift", hud, "BuyContinueGift", "CloseContinueGift");
		god.continueGO = Dialog("ContinuePage", hud, "SaveMe", "ToContinue");
		// The gift page (in front) closes or buys 6 continues; the continue page counts down ("continueNew":
		// UpdateIt sets the price, Die ends the wait unless SaveMe came first).
		god.continueGift.transform.localPosition = new Vector3(0, 0, -3);
		foreach (string b in new[] { "BuyContinueGift", "CloseContinueGift" })
			god.continueGift.transform.Find(b).gameObject.Add<ContinueGift>().page = god.continueGift;
		Continue cont = god.continueGO.Add<Continue>();
		cont.go = god.continueGO;
		cont.title = Text("ContinueTitle", god.continueGO.transform, "", 0, 1.5f);
		cont.continuesYouHave = Text("ContinuesYouHave", god.continueGO.transform, "", -1, 0.5f);
		cont.continuesYouLose = Text("ContinuesYouLose", god.continueGO.transform, "", 1, 0.5f);
		Animation countdown = Clips(god.continueGO, Clip("continueNew", 4).Event(0.1f, "UpdateIt").Event(4, "Die"));
		countdown.clip = countdown["continueNew"].clip;
		countdown.playAutomatically = true;
		god.kjbxSure = Dialog("KjbxSure", hud, "SureYes", "SureNo");
		god.kjbxSureText = Text("KjbxSureText", god.kjbxSure.transform, "", 0, 1);
		god.kjbx = Obj("Kjbx", hud, 0, 0, -2, GuiLayer).Add<KjbxMgr>();
		god.kjbx.gamegod = god;
		god.kjbx.buyBtn = Button("btBuy_kjbx", god.kjbx.transform, -1, -1);
		Button("btClose_kjbx", god.kjbx.transform, 1, -1);
		god.kjbx.page = Obj("KjbxPage", god.kjbx.transform, 0, 0, 0, GuiLayer);
		god.kjbx.gameObject.Off();
		god.buydlg = Obj("BuyDlg", hud, 0, 0, -2, GuiLayer).Add<BuyDlg>();
		god.buydlg.textName = Text("BuyName", god.buydlg.transform, "", 0, 1);
		god.buydlg.textWarning = Text("BuyWarning", god.buydlg.transform, "", 0, 0.5f);
		god.buydlg.gameObject.Off();
		god.addCoinsTip = Obj("AddCoinsTip", hud, 0, 1, 0, GuiLayer).Add<AddCoinsTip>();
		god.addCoinsTip.gameObject.Off();
		god.festivalGiftPage = Dialog("FestivalGiftPage", hud);
	}

	static GameObject Dialog(string name, Transform hud, params string[] buttons)
	{
		GameObject g = Obj(name, hud, 0, 0, -2, GuiLayer);
		Clips(g, Clip(name + "In")).playAutomatically = false;
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], g.transform, i * 2 - 1, -1);
		return g.Off();
	}

	/// <summary>The enemy UFOs of the coin sections (three, and the bazooka one), inactive until GameGod
	/// sends them, and both players' power objects (Enemies.cs).</summary>
	static void RunEnemies(GameGod god)
	{
		god.enemyUFOs = new EnemyUFO[3];
		for (int i = 0; i < 3; i++) god.enemyUFOs[i] = Enemies.Ufo("EnemyUFO" + i, null, false);
		god.enemyBazookaUFO = Enemies.Ufo("BazookaUFO", null, true);
		Physics.IgnoreLayerCollision(14, 16);	// the bought ships' rams (Enemies.Ship) let the players through
		Physics.IgnoreLayerCollision(25, 25);	// the dangers (enemies, their missiles) pass through each other
		Enemies.Powers(god.player1);
		Enemies.Powers(god.player2);
	}

	/// <summary>The air-drop crate: a body that falls onto a planet (PhysicsBody) and its pick-up
	/// trigger (HelpKit); GameGod hides it at Start and drops it again on the sections it picks.</summary>
	static void RunCrate(GameGod god)
	{
		GameObject crate = Obj("AirDrop", null, 0, 50, WorldZ, 12);
		crate.transform.localScale = Vector3.one * 0.25f;
		crate.Add<SphereCollider>();
		Body(crate, false);
		Clips(crate, Clip("paraclose")).playAutomatically = false;
		god.parachute = crate.Add<PhysicsBody>();
		god.parachute.parachuteRenderer = Art("parachute", crate.transform, 0, 1);
		GameObject kit = Obj("HelpKit", crate.transform);
		SphereCollider reach = kit.Add<SphereCollider>();
		reach.isTrigger = true;
		reach.radius = 0.8f;
		HelpKit h = kit.Add<HelpKit>();
		god.helpKit = h;
		h.player1 = god.player1;
		h.player2 = god.player2;
		h.myBody = crate;
		h.leftOverBox = Art("box", crate.transform);
		h.iconPop = Art("iconPop", null, 0, 100).gameObject;
		Clips(h.iconPop, Clip("iconPop")).playAutomatically = false;
		h.helpKitIcons = new[] { Mat("powerIcon") };
		h.buttonTap = Sound("boxTap");
	}
}
