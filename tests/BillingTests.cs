// Real-money buys through the billing stand-in (J18) and the trial guide (J19).
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives a Run with tap and wait steps and reads the saves through run.Int;
/// BillingDevice.AnswerPaid is static, so the paid tests set it and put it back in finally for the
/// tests that expect the unpaid answer.
/// </summary>
public class BillingTests
{
	/// <summary>
	/// Seconds between a fixed tick count and the current local time, as text: ticks are 100 ns, so
	/// dividing by 10,000,000 gives seconds, and unchecked lets the int cast wrap instead of
	/// throwing.
	/// </summary>
	static string Now => unchecked((int)((DateTime.Now.Ticks - 635241312000000000) / 10000000)).ToString();
	/// <summary>
	/// Hands the key/value pairs to Run as saves and lets a 'wait 3' step pass before the test's
	/// own steps.
	/// </summary>
	static Run Start(params string[] saved) { Run run = new Run(saved); run.Do("wait 3"); return run; }
	static int Pays(string printed) => Regex.Matches(printed, "BillingDevice MM: pay ").Count;
	static GameGod God => GameGod.instance;
	static bool Shown(string name) => GameObject.Find(name) != null;

	// Main menu: stamina refill, festival, newbie and limited-time packs; store: a coin pack, continues, a rent car, the hot sale.
	static readonly string[] MenuPays = { "tap buyHp", "wait 1", "tap HPYes", "wait 2", "tap FestivalGift", "wait 1", "tap FestivalYes", "wait 2", "tap FestivalNo", "wait 1",
		"tap xsLibao", "wait 1.5", "tap XSLBYes", "wait 2", "tap XSLBNo", "wait 1.5", "tap TimeLimitYH", "wait 1.5", "tap XSYHLBYes", "wait 2" };
	static readonly string[] StorePays = { "tap Store", "wait 4", "tap Coins", "wait 2", "tap 3000", "wait 3", "tap Back", "wait 2", "tap Goodies", "wait 2",
		"tap 10", "wait 3", "tap rent1car", "wait 3", "tap Back", "wait 2", "tap HotItem", "wait 3" };
	// A run: the next-buy tile and the rent-car button open the confirm dialog (Yes pays, No closes it); the air-drop crate.
	static readonly string[] RunPays = { "tap NewBuyTips", "wait 1", "tap YES", "wait 1", "tap NO", "wait 1", "tap RentCar", "wait 1.5", "tap YES", "wait 1", "tap NO", "wait 1" };
	static readonly string[] CratePays = { "wait 1", "tap btBuy_kjbx", "wait 1", "tap btClose_kjbx", "wait 1" };
	// Dying: the continue gift, then the continue page's buy, then at level clear a recommendation and the newbie pack.
	static readonly string[] DeathPays = { "wait 2", "tap BuyContinueGift", "wait 1", "tap CloseContinueGift", "wait 1", "tap ToContinue", "wait 1" };
	static readonly string[] ClearPays = { "tap recommd0", "wait 1", "tap BuyYes", "wait 1", "tap BuyNo", "wait 1", "tap xsLibao", "wait 1", "tap XSLBYes", "wait 2", "tap XSLBNo", "wait 1" };
	/// <summary>
	/// Saved ints that J18 reads before and after the menu and store buys; with every buy unpaid,
	/// none of them may change.
	/// </summary>
	static readonly string[] Granted = { "MyMoney", "continues", "rcCounts", "hasBuyXs", "luchador", "FestivalGift", "doubleJump", "HasBuyKJBX", "gameHp" };

	/// <summary>
	/// Touches and releases at 480,320, the middle of the stub's default 960 by 640 screen, then
	/// starts a one-player run and gives it six seconds.
	/// </summary>
	static void Play(Run run) => run.Do("touch 480 320", "release", "wait 1", "tap 1player", "wait 6");

	/// <summary>
	/// Turns on the air-drop parachute and moves it onto player 1, so the crate reaches the player
	/// without waiting for a drop.
	/// </summary>
	static void DropCrate()
	{
		God.parachute.myGameObject.SetActiveRecursively(true);
		God.parachute.myGameObject.transform.position = God.player1.myTransform.position;
	}

	/// <summary>
	/// With one heart left, a single Hurt from just above the player is lethal, so the death steps
	/// that follow can reach the continue gift.
	/// </summary>
	static void Die()
	{
		Player p = God.player1;
		p.EndPower();	// a power such as the car keeps the player from harm
		p.heartsN = 1;
		p.Hurt(p.myTransform.position + Vector3.up);
	}

	[Fact]
	public void J18_EachRealMoneyBuyReachesTheBillingStandInAnswersUnpaidAndTheGameGoesOn()
	{
		using Run run = Start("Mission1_N", "1", "AchNumber", "12", "gameHp", "5", "lastSysTime", Now, "tutorial", "1");
		int[] before = Array.ConvertAll(Granted, run.Int);
		// Stamina, festival, newbie and limited-time packs give four pays, and each of their pages
		// is closed afterwards.
		Assert.Equal(4, Pays(run.Do(MenuPays)));
		foreach (string page in new[] { "HPDlgPage", "FestivalPage", "XSlibaoPage", "XSYHlibaoPage" })
			Assert.False(Shown(page));
		// Coin pack, continue pack ('10'), rent car and hot sale give four more pays.
		Assert.Equal(4, Pays(run.Do(StorePays)));
		Assert.False(Shown("BuyDialog"));
		Assert.Equal(before, Array.ConvertAll(Granted, run.Int));
		run.Do("tap Back", "wait 5");
		Play(run);
		Assert.Equal("Run", run.Scenes);
		Assert.Equal(2, Pays(run.Do(RunPays)));
		DropCrate();
		Assert.Equal(1, Pays(run.Do(CratePays)));
		Assert.False(GameGod.gamePaused || Shown("ConfirmBuyDlg") || Shown("Kjbx"));
		Die();
		Assert.Equal(2, Pays(run.Do(DeathPays)));
		Assert.Contains("ContinuesYouLose: 1", run.Do("show"));	// an unpaid buy keeps the price
		run.Do("wait 6");
		Assert.Equal("Run,LevelClear", run.Scenes);
		Assert.Equal(2, Pays(run.Do(ClearPays)));
		Assert.False(Shown("BuyDlg") || Shown("XSlibaoPage"));
		// After 15 unpaid pays, continues stay at 3 and the rest at 0.
		Assert.Equal(new[] { 3, 0, 0, 0, 0 }, Array.ConvertAll(new[] { "continues", "rcCounts", "doubleJump", "bloodMoney", "HasBuyKJBX" }, run.Int));
		run.Do("touch 480 320", "release", "wait 6");
		Assert.Equal("Run", run.Scenes);
	}

	[Fact]
	public void J19_TrialsAreGivenInTheFirstSectionsAndTakenBackAtSectionTwo()
	{
		using Run run = Start();
		Play(run);
		Player p = God.player1;
		Engine.BeginLoad();
		Enemies.Gaizer(null, p.myTransform.position + Vector3.right * 0.5f, Quaternion.identity);
		Engine.EndLoad();
		run.Do("wait 1", "tap xszy_scty", "wait 1", "tap SHIYONG", "wait 1");
		Assert.True(p.doubleJump);
		God.enemyDie();
		run.Do("wait 1", "tap xszy_xq", "wait 1", "tap SHIYONG", "wait 1");
		Assert.True(God.tutorialBloodMoney);
		for (int i = 0; i < 2; i++)	// to the escape ship, twice
		{
			// Waits up to 20 seconds until player 1 is out of ship mode and the current section
			// holds a SpaceShip, then moves the player onto it.
			for (int t = 0; t < 20 && (p.spaceshipMode || God.section.GetComponentInChildren<SpaceShip>() == null); t++) run.Do("wait 1");
			p.StartCoroutine(p.OverridePosition(God.section.GetComponentInChildren<SpaceShip>().transform.position));
			// Waits up to 20 more seconds for the section count to pass i, so each pass of the
			// outer loop ends one section further on.
			for (int t = 0; t < 20 && God.numberOfSections <= i; t++) run.Do("wait 1");
		}
		run.Do("wait 1");
		// After section two the game pauses on the trial buy dialog; tapping shdj closes it and
		// takes both trials back.
		Assert.True(Shown("ConfirmBuyDlgSH") && GameGod.gamePaused);
		run.Do("tap shdj", "wait 1");
		Assert.False(p.doubleJump || God.tutorialBloodMoney || GameGod.gamePaused);
		// A timed offer (blood money, after the tutorial) shows for 5 seconds.
		God.enemyDie();
		run.Do("wait 1");
		Assert.True(Shown("xszy_buy_xq"));
		run.Do("wait 5");
		Assert.False(Shown("xszy_buy_xq"));
	}

	[Fact]
	public void PaidEachMenuAndStoreBuyIsGrantedOnce()
	{
		BillingDevice.AnswerPaid = true;
		try
		{
			using Run run = Start("Mission1_N", "1", "AchNumber", "12", "gameHp", "0", "lastSysTime", Now);
			run.Do(MenuPays);
			Assert.Equal(10, GobalData.Instance.gameHp);
			// Written as sums of the packs' amounts: rcCounts ends at 10 and continues at 8.
			Assert.Equal(new[] { 1, 1, 1, 5 + 5, 3 + 5 }, Array.ConvertAll(new[] { "hasBuyXs", "luchador", "FestivalGift", "rcCounts", "continues" }, run.Int));
			Assert.False(Shown("FestivalPage") || Shown("XSlibaoPage"));
			run.Do(StorePays);
			Assert.Equal(2 * 3000 + 3000, run.Int("MyMoney")); // the first pack counts double
			// The 8 continues from the menu plus the store's '10' pack give 18; rcCounts is the 10
			// from the menu plus the one rent car.
			Assert.Equal(18, run.Int("continues"));
			Assert.Equal(11, run.Int("rcCounts"));
			// After a restart the coins are unchanged and no trade is left pending, so nothing is
			// granted a second time.
			run.Restart();
			run.Do("wait 3");
			Assert.Equal(2 * 3000 + 3000, run.Int("MyMoney"));
			Assert.Equal(0, run.Int("TradeNoCount"));
		}
		finally { BillingDevice.AnswerPaid = false; }
	}

	[Fact]
	public void PaidEachRunBuyIsGrantedOnceAndTheDialogCloses()
	{
		BillingDevice.AnswerPaid = true;
		try
		{
			using Run run = Start("tutorial", "1");
			Play(run);
			// Yes on the next-buy tile buys double jump for the saves and for the running player
			// at once.
			run.Do("tap NewBuyTips", "wait 1", "tap YES", "wait 1");
			Assert.Equal(1, run.Int("doubleJump"));
			Assert.True(God.player1.doubleJump);
			Assert.False(Shown("ConfirmBuyDlg") || GameGod.gamePaused);
			DropCrate();
			// Only the crate's wait, buy and wait: the close tap is left out, because the
			// assertions below expect the paid buy to close the box on its own.
			run.Do(CratePays[0], CratePays[1], CratePays[2]);
			Assert.Equal(1, run.Int("HasBuyKJBX"));
			Assert.False(Shown("Kjbx") || GameGod.gamePaused);
			Die();
			run.Do("wait 2", "tap BuyContinueGift", "wait 1");
			// The continue gift adds 6 to the 3 continues and leaves the continue page open.
			Assert.Equal(3 + 6, run.Int("continues"));
			Assert.True(Shown("ContinuePage") && !Shown("ContinueGift"));
			run.Do("tap ToContinue", "wait 3");
			// The continue page's buy adds another 6 and continuing spends one: 3 + 6 + 6 - 1 =
			// 14.
			Assert.Equal(3 + 6 + 6 - 1, run.Int("continues"));
			Assert.Equal("Run", run.Scenes);
			Assert.False(Shown("ContinuePage"));
		}
		finally { BillingDevice.AnswerPaid = false; }
	}

	// The run's buy dialogs that pay through the run's store: Yes on the buy dialog (BuyOP), the promotion panel (BzdjMgr,
	// which nothing opens) and the tip dialog (ConfirmBuyDlgTip, the same). Each pays once; only the device's paid answer
	// settles, once; a forged answer to any dialog settles nothing.
	[Fact]
	public void RunDialogsSettleOnlyTheDevicesPaidAnswerAndOnlyOnce()
	{
		// Runs once unpaid and once paid; each pass is a new Run, and the flag is put back after
		// it.
		foreach (bool paid in new[] { false, true })
		{
			BillingDevice.AnswerPaid = paid;
			try
			{
				using Run run = Start("tutorial", "1", "MyMoney", "0");
				Play(run);
				// Forged answers with a made-up trade number go to each run-store callback before
				// any buy; none of them may grant anything.
				God.cnfmbd.Item = "menage";
				God.cnfmbd.PayCallback("0;T-forged");
				God.kjbx.buyBtn.GetComponent<KjbxMgr>().PayCallback("0;T-forged");
				God.menuGod.callback("0;T-forged");
				// Opens the buy dialog for a 3000-coin pack; the short wait lets it come up before
				// Yes is clicked.
				God.buydlg.show("3000", 1, "2");
				God.buyBoxType = 1;
				run.Do("wait 0.1");
				BuyOP yes = God.buydlg.GetComponentInChildren<BuyOP>();
				yes.onClick(1);
				// Built by hand and given the confirm dialog's goods list.
				BzdjMgr promotion = new GameObject("Promotion").AddComponent<BzdjMgr>();
				promotion.glist = God.cnfmbd.glist;
				ConfirmBuyDlgTip tip = new GameObject("Tip").AddComponent<ConfirmBuyDlgTip>();
				tip.Item = "goldDigger";
				run.Do("wait 0.1");
				promotion.showBuyMsg("menage", false, true);
				tip.onYes();
				run.Do("wait 1");
				string printed = run.All;
				// The buy dialog, the promotion panel and the tip give three pays; the forged
				// answers printed none.
				Assert.Equal(3, Pays(printed));
				// Paid gives 2 * 3000 coins, because the first pack counts double, and makes
				// menage and goldDigger owned; unpaid grants nothing and leaves all three dialogs
				// shown.
				int money = paid ? 2 * 3000 : 0;
				Assert.Equal(new[] { money, paid ? 1 : 0, paid ? 1 : 0, paid ? 0 : 1 },
					new[] { run.Int("MyMoney"), run.Int("menage"), run.Int("goldDigger"), Shown("BuyDlg") && Shown("Promotion") && Shown("Tip") ? 1 : 0 });
				// Replays every trade number the run printed to both callbacks; the coin count
				// stays the same, so each trade settles only once.
				foreach (Match m in Regex.Matches(printed, "trade (\\S+)"))
				{
					yes.callback("0;" + m.Groups[1].Value);
					promotion.callback("0;" + m.Groups[1].Value);
				}
				Assert.Equal(money, run.Int("MyMoney"));
			}
			finally { BillingDevice.AnswerPaid = false; }
		}
	}
}
