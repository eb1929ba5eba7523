using UnityEngine;

// The player's coins, kept in PlayerPrefs.
public static class Money
{
	public static int Current
	{
		get { return PlayerPrefs.GetInt("money", 0); }
		set { PlayerPrefs.SetInt("money", value); }
	}
}
