// Missions: the mission screen (scene 4, J5) and objectives, letters and achievements during a run (J14).
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
	static GameGod God => GameGod.instance;

	// Saves in which mission n-1 has all four objectives done, so the mission screen completes it and copies in mission n.
	static string[] OnMission(int n, params string[] saved) => new[] { "currentMission_N", (n - 1).ToString(), "tutorial", "1",
		"currentMission_Obj1_complete", "1", "currentMission_Obj2_complete", "1", "currentMission_Obj3_complete", "1",
		"currentMission_Obj4_complete", "1" }.Concat(saved).ToArray();

	// A saved 1-player run at its second section, on mission n: the boot goes through the mission screen into it.
	static Run Resume(int n, params string[] saved)
	{
		Run run = new Run(OnMission(n, new[] { "hasSave", "1", "saveMode", "1", "SP_Section", "1", "SP_specificSection", "3",
			"SP_player1Hearts", "3" }.Concat(saved).ToArray()));
		run.Do("wait 9");
		Assert.StartsWith("Run", run.Scenes);
		return run;
	}

	static int[] Counts(Run run) => Enumerable.Range(1, 4).Select(k => run.Int("currentMission_Obj" + k + "_numberOf")).ToArray();

	// The run's enemies and players report too, so the events are counted from the counts just before them (same frame).
	static string Report(Run run, params int[][] events)
	{
		int[] before = Counts(run);
		foreach (int[] e in events)
			if (e.Length == 4) God.ReportEvent(e[0], e[1], e[2], e[3]); else God.ReportEvent(e[0], e[1], e[2]);
		return string.Join(",", Counts(run).Zip(before, (a, b) => a - b));
	}

	[Fact]
	public void J5_AFinishedMissionIsPaidTheNextOneShownAndTheRunLoaded()
	{
		using Run run = new Run(OnMission(2, "currentMission_Reward", "150"));
		string shown = run.Do("wait 3", "touch 480 320", "release", "wait 1", "tap 1player", "wait 2", "show");
		Assert.Equal("Loading", run.Scenes);
		Assert.Equal(150, run.Int("MyMoney"));
		Assert.Equal(2, run.Int("currentMission_N"));
		Assert.Equal("ufo", PlayerPrefs.GetString("currentMission_Word"));
		Assert.Contains("MissionTitle: A hero is born", shown);
		Assert.Contains("Objective4: Collect the letters U-F-O  0/3", shown);
		run.Do("wait 3");
		Assert.StartsWith("Run", run.Scenes);
	}

	[Fact]
	public void J14_ARunCollectsTheWordsLettersShowsTheTipsAndSendsTheAchievementsAtLevelClear()
	{
		GameCenterSingleton.Instance.achievements.Clear();
		using Run run = Resume(2, "saveMode", "2", "multiplayer", "1", "MP_Section", "1", "MP_specificSection", "3",
			"MP_player1Hearts", "3", "MP_player2Hearts", "3", "MP_letter", "2", "missionProgress4", "2");
		string paused = run.Do("tap Pause2", "wait 1", "show");
		Assert.Contains("PauseTip: Hold the jump to fly farther", paused);
		Assert.Contains("PauseObjective4: Collect the letters U-F-O  2/3", paused);
		run.Do("tap Resume", "wait 1");
		Player p1 = God.player1;
		p1.StartCoroutine(p1.OverridePosition(God.letter.transform.position));
		Assert.Contains("MissionDone: Collect the letters U-F-O  Complete", run.Do("wait 0.5", "show"));
		Assert.Equal(1, run.Int("currentMission_Obj4_complete"));
		Assert.Equal("none", PlayerPrefs.GetString("currentMission_Word"));
		const string Kills = "com.galledex.spacechicks.boogieman_numberOf";
		int kills = PlayerPrefs.GetInt(Kills);
		// A chick saved (SpaceChick.Save) and a slimey killed (Slimey).
		Assert.Equal("1,0,0,0", Report(run, new[] { 3, 0, 2 }, new[] { 4, 1, 3 }));
		Assert.Equal(kills + 1, PlayerPrefs.GetInt(Kills));
		Application.LoadLevelAdditive("LevelClear");	// as KillCam does at game over
		run.Do("wait 4");
		var sent = GameCenterSingleton.Instance.achievements;
		Assert.Equal(12, sent.Count);
		Assert.Equal(2f, sent["com.galledex.spacechicks.romeo"]);
		Assert.True(sent["com.galledex.spacechicks.boogieman"] >= 2f);
		Assert.Equal(100f, sent["com.galledex.spacechicks.bromance"]);	// 999/2: a 2-player run
		Assert.Equal(0f, sent["com.galledex.spacechicks.ridiculous"]);
	}

	// Each objective counts the events of its type that pass its Var1/Var2 by its GoalType (0 equal, 1 at least, 2 under).
	[Theory]
	[InlineData(4, "3,0,2 3,0,1 3,0,2 3,0,3", "2,1,0,0")]	// hair filter (Var2)
	[InlineData(5, "1,6000,1 1,7000,2 3,0,1", "1,1,0,0")]	// score at least 6500 (GoalType 1)
	[InlineData(7, "6,30,0 6,10,0 6,24,0 888,2,0 888,1,0", "0,1,2,0")]	// no girl saved (Var1); ship coins under 25 (GoalType 2)
	[InlineData(8, "4,1,3 4,1,0 4,2,1 4,6,1", "2,1,0,0")]	// kills by kind (Var1)
	public void ObjectivesCountTheEventsThatPassTheirFilters(int mission, string events, string progress)
	{
		using Run run = Resume(mission);
		Assert.Equal(progress, Report(run, events.Split(' ').Select(e => e.Split(',').Select(int.Parse).ToArray()).ToArray()));
	}

	[Fact]
	public void OneRunObjectivesStartOverEachRunAndRunningTotalsCountFromTheRunsStart()
	{
		using Run run = Resume(2);
		// A chick, the run's coins so far twice (GameGod.ReportCoins: a running total), a letter.
		Report(run, new[] { 3, 0, 1 }, new[] { 2, 0, 0, 100 }, new[] { 2, 0, 0, 300 }, new[] { 5, 0, 0 });
		int[] first = Counts(run);
		Assert.Equal(new[] { 1, 300, 1 }, new[] { first[0], first[1], first[3] });
		run.Do("tap Pause1", "wait 1", "tap Menu", "wait 5");
		Assert.Equal("Menu", run.Scenes);
		run.Do("touch 480 320", "release", "wait 1", "tap 1player", "wait 6");
		Assert.StartsWith("Run", run.Scenes);
		God.ReportEvent(2, 0, 0, 100);
		int[] second = Counts(run);
		Assert.Equal(first[0], second[0]);
		Assert.Equal(first[1] + 100, second[1]);
		Assert.Equal(0, second[3]);
	}

	[Theory]
	[InlineData(1, "Menu")]
	[InlineData(2, "Run")]
	[InlineData(7, "Friends")]
	public void AnUnfinishedMissionIsShownUnpaidAndTheScreenLeavesWhereNextMenuSays(int nextMenu, string scene)
	{
		using Run run = new Run("tutorial", "1");
		run.Do("wait 3");
		PlayerPrefs.SetInt("NextMenu", nextMenu);
		Application.LoadLevel(4);
		string shown = run.Do("wait 0.5", "show");
		Assert.Contains("Objective2: Rescue 3 chicks  0/3", shown);
		run.Do("wait 2");
		Assert.Equal(scene, run.Scenes);
		Assert.Equal(1, run.Int("currentMission_N"));
		Assert.Equal(0, run.Int("MyMoney"));
	}
}
