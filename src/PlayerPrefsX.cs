/*
 * Stores booleans in PlayerPrefs as int 1 or 0. GetBool counts only 1 as true, and the
 * two-argument form returns defaultValue when the key is absent.
 */
using UnityEngine;
public class PlayerPrefsX {
	public static void SetBool(string name, bool booleanValue) {
		PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
	}

	public static bool GetBool(string name) {
		return PlayerPrefs.GetInt(name) == 1 ? true : false;
	}

	public static bool GetBool(string name, bool defaultValue) {
		if (PlayerPrefs.HasKey(name)) {
			return PlayerPrefs.GetInt(name) == 1 ? true : false;
		}
		else {
			return defaultValue;
		}
	}
}
