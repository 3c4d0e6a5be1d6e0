// Replacement for the PlayerPrefsX add-on: booleans kept in PlayerPrefs as 1 and 0.
using UnityEngine;

public class PlayerPrefsX
{
	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1;
	}
}
