// Additive scene "LevelClear": the game-over tally (LevelClear) and the stats menu that the run's
// InGameMenus serves once CheckScore opens it (menu 2). The tally clip carries the events Swosh,
// Chicks, Coins, BadGuys, Total and CheckScore. Everything sits on the GUI layer in front of the
// run's GUI camera, since InGameMenus casts its taps from that camera.
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	static void LevelClearScene()
	{
		Camera gui = GameGod.instance != null && GameGod.instance.menuGod != null ? GameGod.instance.menuGod.guiCamera : null;
		GameObject screen = Obj("LevelClear", null, 0, 0, 0, GuiLayer);
		if (gui != null) screen.transform.position = gui.transform.position + gui.transform.forward * 5;
		Transform root = screen.transform;

		// Recommendations (real-money upgrades), picked among those not bought; a tap opens the run's buy dialog.
		RecommandMgr r = Obj("Recommendations", root, 0, 0, 0, GuiLayer).Add<RecommandMgr>();
		r.buydlg = GameGod.instance != null ? GameGod.instance.buydlg : null;
		r.products0 = new[] { "doubleJump", "2chance" };
		r.productName0 = new[] { "doubleJump", "2chance" };
		r.productPrice0 = new[] { "", "" };
		r.byteType0 = new[] { 1, 5 };
		r.products1 = new[] { "bloodMoney", "coinDoubler" };
		r.productName1 = new[] { "bloodMoney", "coinDoubler" };
		r.productPrice1 = new[] { "", "" };
		r.byteType1 = new[] { 17, 15 };
		r.type0 = new int[2]; r.type1 = new int[2];
		r.hasBuy0 = new bool[2]; r.hasBuy1 = new bool[2];
		r.rMs0 = new[] { Mat("doubleJumpIcon"), Mat("2chanceIcon") };
		r.rMs1 = new[] { Mat("bloodMoneyIcon"), Mat("coinDoublerIcon") };
		for (int i = 0; i < 2; i++)
		{
			GameObject b = Button("recommd" + i, root, -5 + i * 1.5f, -3);
			b.Add<RcmdOP>().rcmdMgr = r;
			if (i == 0) r.rcmdMs0 = b.GetComponent<MeshRenderer>(); else r.rcmdMs1 = b.GetComponent<MeshRenderer>();
		}

		LevelClear lc = screen.Add<LevelClear>();
		Text("ChicksCaption", root, "Chicks", -2, 2.5f);
		lc.chicksSavedT = Text("ChicksSaved", root, "", 2, 2.5f);
		Text("CoinsCaption", root, "Coins", -2, 1.5f);
		lc.coinsPickedT = Text("CoinsPicked", root, "", 2, 1.5f);
		Text("BadGuysCaption", root, "Bad guys", -2, 0.5f);
		lc.badGuysDeadT = Text("BadGuysDead", root, "", 2, 0.5f);
		Text("TotalCaption", root, "Total", -2, -0.5f);
		lc.totalScoreT = Text("TotalScore", root, "", 2, -0.5f);
		lc.coinSound = Sound("coin"); lc.kissSound = Sound("kiss"); lc.squishSound = Sound("squish");
		lc.explosionSound = Sound("explosion"); lc.celebration = Sound("celebration"); lc.moscas = Sound("moscas");
		lc.swoshSound = Sound("swosh");
		lc.confetti = Art("Confetti", root, 0, 3.5f).gameObject.Off();
		lc.xpTools = Obj("xpTools", root).Add<ch>();
		lc.randRcmd = r;
		Clips(screen, Clip("levelClear", 3).Event(0.2f, "Swosh").Event(0.6f, "Chicks").Event(1, "Coins")
			.Event(1.4f, "BadGuys").Event(2, "Total").Event(2.6f, "CheckScore"));

		// The stats menu. A tap on none of its buttons plays again.
		lc.redExclamation = Art("redExclamation", Button("Store", root, 5, 1).transform, 0.5f, 0.3f).gameObject.Off();
		Button("Friends", root, 5, 0);
		Button("Achievements", root, 5, -1);
		Button("Leaderboards", root, 5, -2);

		// The festival pack, offered at every game over until bought.
		GameObject festival = Obj("FestivalPage", root, -5, 1, -1, GuiLayer), festivalDone = Obj("FestivalDonePage", root, -5, 1, -1, GuiLayer);
		Button("FestivalGiftConfirm", festivalDone.transform, 0, 0);
		GameObject gift = Button("FestivalGift", root, -5, -2);
		foreach (GameObject b in new[] { gift, Button("FestivalYes", festival.transform, -0.6f, 0), Button("FestivalNo", festival.transform, 0.6f, 0) })
		{
			FestivalGift f = b.Add<FestivalGift>();
			f.page = festival;
			f.confirmPage = festivalDone;
		}
		lc.FestivalGiftPage = gift.GetComponent<FestivalGift>();
		festival.Off();
		festivalDone.Off();

		// The newbie pack, as on the main menu.
		GameObject xs = Obj("XSlibaoPage", root, -3.5f, 1, -1, GuiLayer);
		NewbiePack(xs, Button("xsLibao", root, -3.5f, -2));
		xs.Off();
	}
}
