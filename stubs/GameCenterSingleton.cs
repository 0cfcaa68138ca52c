/*
 * Stand-in for the Game Center service (leaderboards and achievements). It keeps what it is sent
 * and prints it. SendAllAchievements reads the game's achievements from PlayerPrefs (Ach1..AchN,
 * as Definitions writes them) and keeps each one's progress in percent, from "<id>_numberOf"
 * against "<id>_goal".
 */
using System.Collections.Generic;
using UnityEngine;

public class GameCenterSingleton
{
	private static GameCenterSingleton _Instance;

	public List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();
	public Dictionary<string, float> achievements = new Dictionary<string, float>();
	public int achievementUIShown;
	public int leaderboardUIShown;

	public static GameCenterSingleton Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new GameCenterSingleton();
			}
			return _Instance;
		}
	}

	public void ReportScore(long score, string leaderboard)
	{
		reportedScores.Add(new KeyValuePair<string, long>(leaderboard, score));
		Debug.Log("GameCenter stand-in: score " + score + " to " + leaderboard);
	}

	public void SendAllAchievements()
	{
		int count = PlayerPrefs.GetInt("AchNumber");
		for (int i = 1; i <= count; i++)
		{
			string id = PlayerPrefs.GetString("Ach" + i + "_ID");
			int goal = PlayerPrefs.GetInt(id + "_goal");
			float percent = goal > 0 ? Mathf.Min(100f, 100f * PlayerPrefs.GetInt(id + "_numberOf") / goal) : 0f;
			achievements[id] = percent;
			Debug.Log("GameCenter stand-in: achievement " + id + " " + percent + "%");
		}
	}

	public void ShowAchievementUI()
	{
		achievementUIShown++;
		Debug.Log("GameCenter stand-in: achievements screen");
	}

	public void ShowLeaderboardUI()
	{
		leaderboardUIShown++;
		Debug.Log("GameCenter stand-in: leaderboard screen");
	}
}
