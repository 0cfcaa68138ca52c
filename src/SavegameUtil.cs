/*
 * Writes the saves (stamina, coins and every other pref) to disk at once.
 */
using UnityEngine;

public class SavegameUtil
{
	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
