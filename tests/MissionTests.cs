// Missions: the mission screen (scene 4, J5) and objectives and achievements during a run (J14).
using UnityEngine;
using Xunit;

public class MissionTests
{
	const string Start1Player = "touch 100 100";

	static Run FromTheMenuTo4(params string[] saved)
	{
		Run run = new Run(saved);
		run.Do("wait 3", Start1Player, "release", "wait 2", "tap 1player");
		return run;
	}

	[Fact]
	public void J5_AFinishedMissionIsPaidTheNextOneShownAndTheRunLoaded()
	{
		using Run run = FromTheMenuTo4("currentMission_N", "1", "currentMission_Reward", "150", "currentMission_Obj1_complete", "1",
			"currentMission_Obj2_complete", "1", "currentMission_Obj3_complete", "1", "currentMission_Obj4_complete", "1");
		string shown = run.Do("wait 2", "show");
		Assert.Equal(150, run.Int("MyMoney"));
		Assert.Equal(2, run.Int("currentMission_N"));
		Assert.Equal("ufo", PlayerPrefs.GetString("currentMission_Word"));
		Assert.Contains("MissionTitle: A hero is born", shown);
		Assert.Contains("Objective4: Collect the letters U-F-O  0/3", shown);
		run.Do("wait 2");
		Assert.NotEqual("Loading", run.Scenes);
	}

	[Theory]
	[InlineData(1, "Menu")]
	[InlineData(7, "Friends")]
	public void AnUnfinishedMissionIsShownUnpaidAndTheScreenLeavesWhereNextMenuSays(int nextMenu, string scene)
	{
		using Run run = new Run();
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
