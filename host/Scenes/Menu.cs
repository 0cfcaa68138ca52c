// Scene 1, the main menu (MainMenu and what it drives), and scene 5, the plain Loading that routes by
// the saved NextMenu.
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	static void Menu()
	{
		Cam("Main Camera", mask: ~(1 << GuiLayer), tag: "MainCamera");
		Camera gui = Cam("GUI Camera", mask: 1 << GuiLayer, depth: 1);
		// MainMenu reads only GameGod.instance (set in Awake); the run's Start and LateUpdate stay off.
		GameGod god = Obj("GameGod").Add<GameGod>();
		god.menuVersion = true;
		god.audioSource = Audio(god.gameObject);
		god.enabled = false;
		ShadowGod shadows = Obj("ShadowGod").Add<ShadowGod>();
		shadows.shadowSlots = new ShadowCaster[0];
		shadows.sun = Obj("sun").transform;

		MainMenu m = Obj("MainMenu").Add<MainMenu>();
		m.guiCamera = gui;
		m.buttonTap = Sound("buttonTap");
		m.audioSource = Audio(Obj("MenuMusic"));
		m.audioSource.clip = Sound("menuMusic");
		m.audioSource.loop = true;
		m.audioSource.Play();
		m.xpTools = Obj("xpTools").Add<ch>();
		m.openClik = Obj("OpenClik").Add<OpenClikManager>();
		m.planet = Obj("planet").transform;
		m.planetArt = Obj("planetArt").transform;
		m.playerShadow = Obj("playerShadow");
		Clips(m.playerShadow, Clip("run", 0.8f));
		m.logoMenu = Art("logoMenu", null, 0, 1);
		m.touchToBegin = Art("touchToBegin", null, 0, -1);

		// Stats: stamina (HPshow), best scores and their captions ("Best", "Coop").
		m.menuStats = Panel("menuStats", 0, 4);
		Transform stats = m.menuStats.transform;
		HPshow hp = m.menuStats.Add<HPshow>();
		Text("Best", stats, "", -5, 0.5f);
		m.best = Text("BestScore", stats, "", -5, 0);
		Text("Coop", stats, "", -3, 0.5f);
		m.coopbest = Text("CoopBestScore", stats, "", -3, 0);
		hp.Hp = Obj("Hp", stats, 0, 0, 0, GuiLayer);
		hp.hpAry = new GameObject[10];
		for (int i = 0; i < hp.hpAry.Length; i++) hp.hpAry[i] = Art("hp" + (i + 1), hp.Hp.transform, i * 0.3f).gameObject;
		hp.Tips = Text("HpTips", stats, "", 3.5f, 0);
		Button("buyHp", stats, 3, -0.8f);

		m.xpBar = Panel("xpBar", 0, -4);
		m.myLevel = Text("myLevel", m.xpBar.transform, "", -2, 0);
		m.nextLevel = Text("nextLevel", m.xpBar.transform, "", 2, 0);
		m.bar = Art("bar", m.xpBar.transform).transform;

		m.leftMenu = Panel("leftMenu", -6, 0);
		m.musicOffIcon = Art("musicOffIcon", Button("Music", m.leftMenu.transform, 0, 2).transform);
		m.soundOffIcon = Art("soundOffIcon", Button("Sound", m.leftMenu.transform, 0, 1).transform);
		m.musicOffIcon.enabled = m.soundOffIcon.enabled = false;

		m.rightMenu = Panel("rightMenu", 6, 0);
		Transform right = m.rightMenu.transform;
		m.redExclamation = Art("redExclamation", Button("Store", right, 0, 3).transform).gameObject.Off();
		m.redFriendExclamation = Art("redFriendExclamation", Button("Friends", right, 0, 2).transform).gameObject.Off();
		Button("Gamecenter", right, 0, 1);
		Button("Achievements", right, 0, 0);
		Button("MoreGame", right, 0, -1);
		Button("Quit", right, 0, -2);

		// The mode menu, shown when the logo screen is touched.
		m.menu1 = Panel("menu1", 0, 0);
		m.menu1.Add<LipsLogoMenu>();
		Text("Desc", m.menu1.transform, "", 0, 1.5f);
		Text("Desc", Button("1player", m.menu1.transform, -1.5f, 0).transform);
		Text("Desc", Button("2players", m.menu1.transform, 1.5f, 0).transform);
		m.menu1.Off();

		// Dialogs, in front of the menus.
		m.quitDlg = Panel("quitDlg", 0, 0, -1);
		Text("QuitAsk", m.quitDlg.transform, ReadConfig.Instance.Content("SureQuit"), 0, 1);
		Button("QuitYes", m.quitDlg.transform, -1, -1).Add<GameQuitOP>();
		Button("QuitNo", m.quitDlg.transform, 1, -1);
		m.quitDlg.Off();

		m.hpDlg = Obj("HPDlg").Add<HPDlg>();
		m.hpDlg.dlg = Panel("HPDlgPage", 0, -2, -1);
		Text("HPAsk", m.hpDlg.dlg.transform, ReadConfig.Instance.Content("FullHp"), 0, 0.6f);
		Button("HPYes", m.hpDlg.dlg.transform, -1, 0);
		Button("HPNo", m.hpDlg.dlg.transform, 1, 0);
		m.hpDlg.dlg.Off();

		// Gift packs: each button carries the component that MainMenu looks up on it.
		Transform left = m.leftMenu.transform;
		GameObject festival = Panel("FestivalPage", 0, 2.5f, -1), festivalDone = Panel("FestivalDonePage", 0, 1.5f, -1);
		Button("FestivalGiftConfirm", festivalDone.transform, 0, 0);
		foreach (GameObject b in new[] { Button("FestivalGift", left, 0, -1), Button("FestivalYes", festival.transform, -1, 0), Button("FestivalNo", festival.transform, 1, 0) })
		{
			FestivalGift f = b.Add<FestivalGift>();
			f.page = festival;
			f.confirmPage = festivalDone;
		}
		GameObject xs = Panel("XSlibaoPage", -3.5f, -2.5f, -1);
		NewbiePack(xs, Button("xsLibao", left, 0, -2));
		GameObject xsyh = Panel("XSYHlibaoPage", 3.5f, -2.5f, -1);
		Button("TimeLimitYH", left, 0, -3).Add<XSYHlibao>().dlg = xsyh;
		foreach (GameObject b in new[] { Button("XSYHLBYes", xsyh.transform, -0.6f, 0), Button("XSYHLBNo", xsyh.transform, 0.6f, 0) })
			b.Add<XSYHlibaoDlg>().dlg = xsyh;
		festival.Off();
		festivalDone.Off();
		xs.Off();
		xsyh.Off();
	}

	/// <summary>A GUI panel with an Animation whose default clip the menu plays when it shows the panel.</summary>
	/// <summary>The newbie pack, on the main menu and the stats menu: its button (gone once the pack is
	/// bought) opens the page, whose Yes pays and No closes it.</summary>
	static void NewbiePack(GameObject page, GameObject button)
	{
		button.Add<XSlibao>();
		foreach (GameObject b in new[] { button, Button("XSLBYes", page.transform, -0.6f, 0), Button("XSLBNo", page.transform, 0.6f, 0) })
			b.Add<XSlibaoDlg>().page = page;
	}

	static GameObject Panel(string name, float x, float y, float z = 0)
	{
		GameObject g = Obj(name, null, x, y, z, GuiLayer);
		Clips(g, Clip(name + "In")).playAutomatically = false;
		return g;
	}

	static void PlainLoading()
	{
		Cam("Main Camera", tag: "MainCamera");
		GameObject loading = Obj("Loading");
		loading.Add<Loading>();
		Clips(loading, Clip("loading", 1).Event(1, "LoadIt"));
	}
}
