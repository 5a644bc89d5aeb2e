/*
 * Stores bools in PlayerPrefs as int 1 or 0.
 */
using UnityEngine;

public static class PlayerPrefsExt {
	public static bool GetBool(string key) {
		// Any other stored int, or a missing key, reads as false.
		return PlayerPrefs.GetInt(key) == 1 ? true : false;
	}

	public static bool GetBool(string key, bool defaultValue) {
		if(PlayerPrefs.HasKey(key)) {
			return GetBool(key);
		}
		return defaultValue;
	}

	public static void SetBool(string key, bool val) {
		PlayerPrefs.SetInt(key, val ? 1 : 0);
	}
}
