using UnityEngine;

/// <summary>
/// The account and option values the game keeps across runs (acctid, nickname, login types,
/// tokens, options, tutorial flags). Each value is stored under its own key in the engine's
/// PlayerPrefs, so DeleteAll also clears the values other code keeps there directly.
/// </summary>
public static class SPlayerPrefs
{
	/// <summary>
	/// The key set InitScene.InitSystem installs at start-up (KEY_PH_0 to KEY_PH_4). Values are
	/// stored as they are, so nothing here reads these keys.
	/// </summary>
	public static string[] keys;

	/// <summary>
	/// 0 when the key was never set, so an account id of 0 means "not logged in".
	/// </summary>
	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	/// <summary>
	/// An empty string when the key was never set.
	/// </summary>
	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	/// <summary>
	/// Writes the values to disk now rather than at quit.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.Save();
	}

	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}
}
