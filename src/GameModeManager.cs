/*
 * Holds the current game mode in a static field and prepares a knockout run: it draws the
 * opponents, saves them through GameConstants, and names each round from how many matches are
 * left.
 */
using UnityEngine;
using System.Collections;

public class GameModeManager
{
	public enum GameMode
	{
		QUICK_MATCH,
		KNOCKOUT,
		TOURNAMENT,
		TRAINING
	};

	public static GameMode mode = GameMode.QUICK_MATCH;

	// knockoutTotalMatches different opponents, never the player's own team
	public static void KnockoutRandomTeamSelection ()
	{
		ArrayList teams = new ArrayList (ControllerScript.getArrayOfTeams ());
		teams.Remove (GameConstants.mySelectedTeam);
		GameConstants.knockoutPlayingTeams = new ArrayList ();
		for (int i = 0; i < GameConstants.knockoutTotalMatches; i++) {
			// Each pick is removed from the pool, so no team is drawn twice; Random.Range's upper
			// bound is exclusive, so the index is always inside the shrinking list.
			int index = Random.Range (0, teams.Count);
			GameConstants.knockoutPlayingTeams.Add (teams [index]);
			teams.RemoveAt (index);
		}
		GameConstants.SaveKnockoutStaticVariablesValue ();
	}

	public static string KnockoutMatchTitle (int matchNumber)
	{
		int matchesLeft = GameConstants.knockoutTotalMatches - matchNumber;
		if (matchesLeft == 1) {
			return "FINAL";
		} else if (matchesLeft == 2) {
			return "SEMI FINAL";
		} else if (matchesLeft == 3) {
			return "QUARTER FINAL";
		}
		// Example with knockoutTotalMatches 4: match 0 leaves 4, giving "ROUND OF " plus 1 << 4 =
		// 16; match 1 is the quarter final and match 3 the final.
		return "ROUND OF " + (1 << matchesLeft);
	}
}
