using UnityEngine;

/// <summary>
/// Settings that Android-side code reads from the device's player prefs.
/// </summary>
public static class AndroidSpecific
{
	public static void UpdatePlayerPrefsBool(string key, bool value)
	{
		PlayerPrefs.SetString(key, value ? "1" : "0");
	}
}
