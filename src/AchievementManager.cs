/*
 * Keeps achievement unlocks in PlayerPrefs, one integer per achievement, and derives a player
 * level from how many are set. UnlockAchievement writes and saves at once, and the counters read
 * the stored values back on each call.
 */
using UnityEngine;

public class AchievementManager
{
	public enum AchievementNames
	{
		UNLOCKKNOCKOUT,
		UNLOCKTOURNAMENT,
		DRAWAMATCH,
		MAKE7GOALS,
		MAKE10GOALS,
		WIN10MATCHES,
		WIN5CONTINOUSMATHCES,
		WINKNOCKOUT,
		WINTOURNAMENT,
		EARN1000COINS
	};

	public static bool IsAchievementUnlock (AchievementNames achievement)
	{
		// The key joins the prefix and the enum name, e.g. "AchievementMAKE7GOALS"; no stored
		// value, or any value but 1, reads as locked.
		return PlayerPrefs.GetInt ("Achievement" + achievement, 0) == 1;
	}

	public static void UnlockAchievement (AchievementNames achievement)
	{
		PlayerPrefs.SetInt ("Achievement" + achievement, 1);
		PlayerPrefs.Save ();
	}

	public static int getTotalNumberOfAchievementsUnlocked ()
	{
		int unlocked = 0;
		// Walks all ten enum values, so the count runs from 0 to 10.
		foreach (AchievementNames achievement in System.Enum.GetValues (typeof(AchievementNames))) {
			if (IsAchievementUnlock (achievement)) {
				unlocked++;
			}
		}
		return unlocked;
	}

	// every achievement raises the level by one
	public static int getPlayerLevel ()
	{
		// Example: three unlocked achievements give level 4; with none the level is 1.
		return 1 + getTotalNumberOfAchievementsUnlocked ();
	}
}
