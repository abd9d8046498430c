/*
 * Thin static wrappers over UnityEngine.PlayerPrefs for reading and writing string and integer
 * values by key.
 */
using UnityEngine;

public static class DbUtils
{
	
	public static void SetDbString (string key, string value)
	{
		PlayerPrefs.SetString (key, value);
	}
		
	public static string GetDbString (string key)
	{
		// Missing keys read as an empty string.
		return GetDbString (key, string.Empty);
	}

	public static string GetDbString (string key, string defaultValue)
	{
		return PlayerPrefs.GetString (key, defaultValue);
	}
	
	public static void SetDbInt (string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
	}
	
	// Returns -1 in the case of an exception thrown
	public static int GetDbInt (string key)
	{
		int value = -1;

		try {
			value = PlayerPrefs.GetInt (key);
		} catch {
			// The read is retried once with the same call, and an exception from the retry reaches
			// the caller.
			value = PlayerPrefs.GetInt (key);
		}

		return value;
	}
	
	public static int GetDbInt (string key, int defaultValue)
	{
		int value = defaultValue;
		
		try {
			value = PlayerPrefs.GetInt (key, defaultValue);
		} catch {
			value = PlayerPrefs.GetInt (key, defaultValue);
		}
		
		return value;
	}
}
