// The menus of a run: pause (J12); continue, game over and the level-clear tally (J13).
using System.Linq;
using UnityEngine;
using Xunit;

public class InGameMenuTests
{
	// From the main menu into a 1-player run.
	static Run ToTheRun(params string[] saved)
	{
		Run run = new Run(saved);
		run.Do("wait 2", "touch 480 320", "release", "wait 1", "tap 1player", "wait 6");
		return run;
	}

	// Player 1 is hit with one heart left; the continue gift shows after the kill camera's pause.
	static string Die(Run run)
	{
		Player p = GameGod.instance.player1;
		p.heartsN = 1;
		p.Hurt(p.myTransform.position + Vector3.up);
		return run.Do("wait 2", "show");
	}

	[Fact]
	public void J12_PauseShowsATipAndResumeRetryAndMenuDoWhatTheySay()
	{
		using Run run = ToTheRun();
		string paused = run.Do("tap Pause1", "wait 1", "show");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("PauseTip: " + PlayerPrefs.GetString("currentMission_Obj1_Tip"), paused);
		run.Do("tap Resume", "wait 1");
		Assert.Equal(2, Time.timeScale);
		Assert.False(GameGod.gamePaused);
		run.Do("tap Pause1", "wait 1", "tap Retry", "wait 1");
		Assert.Equal("Loading", run.Scenes);
		run.Do("wait 5");
		Assert.Equal(2, run.Int("NextMenu"));
		Assert.StartsWith("Run", run.Scenes);
		run.Do("tap Pause1", "wait 1", "tap Menu", "wait 5");
		Assert.Equal("Menu", run.Scenes);
		Assert.Equal(1, run.Int("NextMenu"));
	}
}
