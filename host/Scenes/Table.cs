// The host's scene table: each scene the code loads, by index and by name, built in code in its
// plainest working form (engine scene files are not written).
using System;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.AddScene(0, "Boot", Boot);
		Engine.AddScene(1, "Menu", Menu);
		Engine.AddScene(2, "Run", RunScene);
		Engine.AddScene(3, "Store", Store);
		Engine.AddScene(4, "Loading", MissionScreen);
		Engine.AddScene(5, "Loading5", PlainLoading);
		Engine.AddScene(7, "Friends", FriendsScene);
		Engine.AddScene(6, "LevelClear", LevelClearScene);
		Enemies.RegisterPrefabs();
		Engine.SceneResolver = SectionScene;
	}
}
