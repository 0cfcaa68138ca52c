// Scene 4 ("Loading"): the mission screen between menus and runs (MissionsLoading, MissionComplete).
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	static void MissionScreen()
	{
		Cam("Main Camera", tag: "MainCamera");
		GameObject screen = Obj("MissionsLoading");
		MissionsLoading ml = screen.Add<MissionsLoading>();
		ml.title = Text("MissionTitle", screen.transform, "", 0, 3);
		ml.reward = Text("MissionReward", screen.transform, "", 4, 3);
		ml.objectives = new TextMesh[4];
		// The four objective lines stack downward one unit apart, at y = 1.5, 0.5, -0.5 and -1.5.
		for (int i = 0; i < 4; i++) ml.objectives[i] = Text("Objective" + (i + 1), screen.transform, "", 0, 1.5f - i);
		GameObject done = Obj("MissionComplete", screen.transform);
		MissionComplete mc = done.Add<MissionComplete>();
		mc.m = ml;
		mc.yeyyyy = Audio(done);
		// The clip doesn't play on its own; once started, its events call PlayYey at 0.2,
		// NextMission at 1 and LoadGame at 2.
		Clips(done, Clip("missionComplete", 2).Event(0.2f, "PlayYey").Event(1, "NextMission").Event(2, "LoadGame")).playAutomatically = false;
		ml.complete = mc;
		// The completion object starts switched off and is reached through ml.complete.
		done.Off();
	}
}
