// Stand-in for the saved-settings plug-in: a plain key/value store over the engine stand-in's
// PlayerPrefs, with no encryption.
using UnityEngine;

public static class ZPlayerPrefs
{
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		return int.Parse(PlayerPrefs.GetString(key, defaultValue.ToString()));
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetString(key, value.ToString());
	}

	public static string GetString(string key, string defaultValue = "")
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
