/*
 * The save store every screen reads and writes. Values are kept in PlayerPrefs under the same key
 * names, so plain PlayerPrefs reads (Definitions) see the same values. Absent keys read 0 or "".
 */
using UnityEngine;

public class EncryptedPlayerPrefs
{
	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key, string.Empty);
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}
}
