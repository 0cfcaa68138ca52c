// The menus of a run: pause (J12); continue, game over and the level-clear tally (J13).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class InGameMenuTests
{
	const string Nothing = "touch 955 5"; // a stats-menu tap on none of its buttons

	// From the main menu into a 1-player run with this many continues (a first start gives 3).
	static Run ToTheRun(int continues, params string[] saved)
	{
		// Continues are set only after the run has loaded, overwriting what the start gave.
		Run run = new Run(saved);
		run.Do("wait 2", "touch 480 320", "release", "wait 1", "tap 1player", "wait 6");
		PlayerPrefs.SetInt("continues", continues);
		return run;
	}

	// Player 1 is hit with one heart left; the continue gift shows after the kill camera's pause.
	static string Die(Run run)
	{
		Player p = GameGod.instance.player1;
		// One heart left makes the next Hurt a kill; the hit comes from a point one unit above the
		// player.
		p.heartsN = 1;
		p.Hurt(p.myTransform.position + Vector3.up);
		return run.Do("wait 2", "show");
	}

	// Dies, declines the gift and lets the countdown run out; the tally ends in the stats menu.
	static string GameOver(Run run)
	{
		Die(run);
		// Closing the gift starts the countdown, and nine seconds covers both the countdown and
		// the tally that follows.
		return run.Do("tap CloseContinueGift", "wait 9", "show");
	}

	[Fact]
	public void J12_PauseShowsATipAndResumeRetryAndMenuDoWhatTheySay()
	{
		using Run run = ToTheRun(0);
		string paused = run.Do("tap Pause1", "wait 1", "show");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("PauseTip: " + PlayerPrefs.GetString("currentMission_Obj1_Tip"), paused);
		run.Do("tap Resume", "wait 1");
		// Pausing sets the time scale to 0, and resuming sets it to 2, the run's normal speed, not
		// 1.
		Assert.Equal(2, Time.timeScale);
		Assert.False(GameGod.gamePaused);
		run.Do("tap Pause1", "wait 1", "tap Retry", "wait 1");
		Assert.Equal("Loading", run.Scenes);
		run.Do("wait 5");
		// Retry goes through Loading back into a run with NextMenu 2, while the Menu button sets
		// 1.
		Assert.Equal(2, run.Int("NextMenu"));
		Assert.StartsWith("Run", run.Scenes);
		run.Do("tap Pause1", "wait 1", "tap Menu", "wait 5");
		Assert.Equal("Menu", run.Scenes);
		Assert.Equal(1, run.Int("NextMenu"));
	}

	[Fact]
	public void AFingerHeldOnAPauseMenuButtonActsOnce()
	{
		using Run run = ToTheRun(0);
		run.Do("tap Pause1", "wait 1");
		// Resume's screen point is found through the GUI camera. The finger then stays down half a
		// second on that point, and the log must show the button handled exactly once.
		Vector3 at = GameGod.instance.menuGod.guiCamera.WorldToScreenPoint(GameObject.Find("Resume").transform.position);
		string log = run.Do("touch " + (int)at.x + " " + (int)at.y, "wait 0.5", "release", "wait 1");
		Assert.Single(Regex.Matches(log, "i :Resume"));
		Assert.False(GameGod.gamePaused);
	}

	[Fact]
	public void J13_SaveMeSpendsAContinueThenTheCountdownEndsTheRunAndTheTallyBanksItAndPlaysAgain()
	{
		using Run run = ToTheRun(1, "MyMoney", "500");
		Player p = GameGod.instance.player1;
		Die(run);
		// Even with a continue saved, the gift opens first on death; closing it shows the continue
		// offer.
		Assert.True(GameGod.instance.continueGift.activeSelf);
		string shown = run.Do("tap CloseContinueGift", "wait 1", "show");
		Assert.Contains("ContinuesYouHave: 1", shown);
		run.Do("tap SaveMe", "wait 1");
		// Save me spends the single continue and brings the player back with three hearts.
		Assert.Equal(0, run.Int("continues"));
		Assert.False(p.dead);
		Assert.Equal(3, p.heartsN);
		float cameraY = GameGod.instance.theCamera.position.y;
		run.Do("wait 3");
		Assert.Equal(cameraY, GameGod.instance.theCamera.position.y, 3);	// the kill camera's pull ended with the continue
		// With 120 coins at game over, the bank holds 500 + 120 = 620. XP and best score are both
		// 120, since no best was saved.
		p.coinsN = 120;
		string tally = GameOver(run);
		Assert.Equal("Run,Tutorial,LevelClear", run.Scenes);
		Assert.Contains("CoinsPicked: 120", tally);
		Assert.Equal(620, run.Int("MyMoney"));
		Assert.Equal(120, run.Int("XP"));
		Assert.Equal(120, run.Int("BestScore"));
		// The score is also reported to the single-player leaderboard under that id.
		Assert.Contains(new KeyValuePair<string, long>("com.galledex.spacechicks.single", 120), GameCenterSingleton.Instance.reportedScores);
		int stamina = run.Int("gameHp");
		// A tap on no button plays again: it goes to Loading and costs one stamina point.
		run.Do(Nothing, "release", "wait 1");
		Assert.Equal("Loading", run.Scenes);
		Assert.Equal(stamina - 1, run.Int("gameHp"));
		run.Do("wait 5");
		Assert.StartsWith("Run", run.Scenes);
	}

	[Fact]
	public void TheContinuePriceDoublesWithEachContinueInARun()
	{
		using Run run = ToTheRun(3);
		// The price runs 1, then 2, then 4. Three continues less 1 leaves 2, less 2 leaves 0, and
		// the third death still asks for 4 though none are left.
		Die(run);
		Assert.Contains("ContinuesYouLose: 1", run.Do("tap CloseContinueGift", "wait 1", "show"));
		run.Do("tap SaveMe", "wait 4");
		Die(run);
		Assert.Contains("ContinuesYouLose: 2", run.Do("tap CloseContinueGift", "wait 1", "show"));
		run.Do("tap SaveMe", "wait 4");
		Assert.Equal(0, run.Int("continues"));
		Die(run);
		Assert.Contains("ContinuesYouLose: 4", run.Do("tap CloseContinueGift", "wait 1", "show"));
	}

	[Fact]
	public void ShortOfContinuesSaveMeOpensTheStoreAndAfterItTheCountdownStillEndsTheRun()
	{
		using Run run = ToTheRun(0);
		Die(run);
		run.Do("tap CloseContinueGift", "wait 1", "tap SaveMe", "wait 2");
		// With no continues, Save me opens the in-run store straight on the goodies page, with the
		// categories hidden.
		Assert.True(GameGod.instance.shop.storeOn);
		ShopMenu store = GameGod.instance.shop.theStore;
		Assert.True(store.goodiesGroup.activeSelf && !store.categoriesGroup.activeSelf);
		// Leaving the store and closing the gift again lets the countdown end the run as usual.
		run.Do("tap Back", "wait 2", "tap CloseContinueGift", "wait 9");
		Assert.Equal("Run,Tutorial,LevelClear", run.Scenes);
	}

	[Fact]
	public void ABoughtContinueGiftGivesSixContinuesAndAnUnpaidOneNothing()
	{
		using Run run = ToTheRun(0);
		Die(run);
		// BillingDevice answers unpaid unless AnswerPaid is set, so the first buy adds nothing.
		run.Do("tap BuyContinueGift", "wait 2");
		Assert.Equal(0, run.Int("continues"));
		// The flag is static, so it is reset in finally to keep later tests unpaid even if the tap
		// throws.
		BillingDevice.AnswerPaid = true;
		try { run.Do("tap BuyContinueGift", "wait 2"); }
		finally { BillingDevice.AnswerPaid = false; }
		Assert.Equal(6, run.Int("continues"));
		run.Do("tap SaveMe", "wait 1");
		// The run's first continue costs 1, so 6 becomes 5.
		Assert.Equal(5, run.Int("continues"));
		Assert.False(GameGod.instance.player1.dead);
	}

	[Fact]
	public void TheScoreCountsChicksCoinsAndKillsAndALowerScoreKeepsTheBest()
	{
		using Run run = ToTheRun(0, "BestScore", "99999");
		GameGod god = GameGod.instance;
		god.player1.chicksN = 2;
		god.player1.coinsN = 30;
		god.killCounter.myKills = 3;
		// Two chicks, 30 coins and three kills total 2630.
		Assert.Contains("TotalScore: 2630", GameOver(run));
		// 2630 is below the saved 99999, so the best stays and nothing is reported. XP takes the
		// whole score, while the bank gets only the 30 coins.
		Assert.Equal(99999, run.Int("BestScore"));
		Assert.Equal(2630, run.Int("XP"));
		Assert.Equal(30, run.Int("MyMoney"));
		Assert.DoesNotContain(GameCenterSingleton.Instance.reportedScores, s => s.Value == 2630);
	}

	/// <summary>
	/// Each case gives the screen point of a stats-menu button, plus the NextMenu value and the
	/// scene it should lead to.
	/// </summary>
	[Theory]
	[InlineData("touch 800 384", 3, "Store")]   // the Store button (the run has another "Store")
	[InlineData("touch 800 320", 7, "Friends")]
	public void TheStatsMenuLeadsToTheStoreAndToFriends(string tap, int nextMenu, string scene)
	{
		using Run run = ToTheRun(0);
		GameOver(run);
		// The finally destroys any FacebookManager object left after the scene change, pass or
		// fail, so none carries into later tests.
		try
		{
			run.Do(tap, "release", "wait 5");
			Assert.Equal(nextMenu, run.Int("NextMenu"));
			Assert.Equal(scene, run.Scenes);
		}
		finally { if (Object.FindObjectOfType<FacebookManager>() is FacebookManager f) Object.DestroyImmediate(f.gameObject); }
	}
}
