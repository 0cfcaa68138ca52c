/*
 * Main-menu tests. They check that saved best scores are shown and that the music switch survives
 * a Restart. They also check that stamina (gameHp) is spent by a run, blocks a run at zero, and
 * comes back over time whether the game is closed or open. Time away is seeded through
 * lastSysTime, which Now builds as a whole-second count some seconds in the past. Restart reopens
 * the game on the same save folder to check what was kept.
 */
using System;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Ticks are 100 ns, so dividing by 10^7 gives seconds since the fixed tick count. The
	/// unchecked cast keeps the low 32 bits, and secondsAgo is then taken off.
	/// </summary>
	static string Now(int secondsAgo) => (unchecked((int)((DateTime.Now.Ticks - 635241312000000000) / 10000000)) - secondsAgo).ToString();

	[Fact]
	public void TheMenuShowsTheSavedScoresAndKeepsTheMusicSwitch()
	{
		using Run run = new Run("BestScore", "1234", "BestScoreCoop", "567", "Mission1_N", "1", "AchNumber", "12");
		string shown = run.Do("wait 2", "show");
		Assert.Contains("BestScore: 1234", shown);
		Assert.Contains("CoopBestScore: 567", shown);
		run.Do("tap Music", "wait 1");
		Assert.Equal(1, run.Int("musicOff"));
		run.Restart();
		run.Do("wait 2");
		Assert.Equal(1, run.Int("musicOff"));
	}

	[Fact]
	public void ARunCostsOneStaminaPoint()
	{
		using Run run = new Run();
		// The 60 s wait comes before the spend. A fresh save holds 10 stamina, so one run leaves
		// 9.
		run.Do("wait 60", "touch 480 320", "release", "wait 1", "tap 1player", "wait 2");
		Assert.Equal(9, run.Int("gameHp"));
		Assert.Equal("Loading", run.Scenes);
		// About 13 s pass after the spend, so the timer reads near 1800 − 13. Had the 60 s before
		// the spend counted, it would be under 1770.
		run.Do("wait 5", "tap Pause1", "wait 1", "tap Menu", "wait 5");
		Assert.Equal("Menu", run.Scenes);
		Assert.InRange(GobalData.Instance.gameHpCoverTime, 1770, 1790);	// counted from the spend, not from the start
	}

	[Fact]
	public void WithoutStaminaTheStaminaDialogOpensInsteadOfARun()
	{
		using Run run = new Run("Mission1_N", "1", "AchNumber", "12", "gameHp", "0", "lastSysTime", Now(10));
		string shown = run.Do("wait 2", "touch 480 320", "release", "wait 1", "tap 1player", "wait 2", "show");
		Assert.Contains("HPAsk", shown);
		Assert.Equal("Menu", run.Scenes);
		Assert.Equal(0, run.Int("gameHp"));
	}

	[Fact]
	public void StaminaComesBackWhileClosedAndWhilePlaying()
	{
		using Run run = new Run("Mission1_N", "1", "AchNumber", "12", "gameHp", "4", "lastSysTime", Now(1800 + 1790));
		run.Do("wait 1");
		Assert.Equal(5, run.Int("gameHp"));
		run.Restart();
		run.Do("wait 1");
		Assert.InRange(GobalData.Instance.gameHpCoverTime, 0, 11);	// the part of the next point earned while closed is kept
		run.Do("wait 11");
		Assert.Equal(6, run.Int("gameHp"));
		run.Restart();
		run.Do("wait 1");
		// A further restart must not count the same absence again, so stamina is still 6.
		Assert.Equal(6, GobalData.Instance.gameHp);
	}

	[Fact]
	public void StaminaRegainedUpToTheCapIsKeptAfterARestart()
	{
		using Run run = new Run("Mission1_N", "1", "AchNumber", "12", "gameHp", "3", "lastSysTime", Now(9 * 1800 + 50));
		run.Do("wait 1");
		run.Restart();
		run.Do("wait 1");
		Assert.Equal(10, GobalData.Instance.gameHp);
	}

	[Fact]
	public void QuittingSchedulesTheStaminaPush()
	{
		using Run run = new Run();
		// Cleared first so the check sees only what this quit sets.
		PluginMgr.pushText = null;
		run.Do("wait 2", "tap Quit", "wait 1", "tap QuitYes", "wait 2");
		Assert.True(run.Host.Quit);
		Assert.NotNull(PluginMgr.pushText);
	}
}
