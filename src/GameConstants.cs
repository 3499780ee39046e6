/*
 * Holds game-wide settings and progress as static fields: coin prices and rewards, the chosen
 * team, unlock flags, and knockout and tournament progress. The load and save pairs copy fields to
 * and from PlayerPrefs, each writer saving at once. A knockout run is stored as a match number
 * plus a comma-joined list of team names, and the tournament team list goes through GameStorage.
 * mySelectedTeam and the knockout fields keep their defaults on each launch until their load
 * method runs.
 */
using UnityEngine;
using System.Collections;

public class GameConstants
{
	public static string mySelectedTeam = string.Empty;

	public static int coinsToUnlockKnockOut = 500;
	public static int coinsToUnlockTournament = 1000;
	public static int coinsToUnlockStadium2 = 300;
	public static int coinsToUnlockStadium3 = 600;
	public static int CoinsEarnQuickMatchWin = 100;
	public static int coinsEarnKnockoutWin = 200;
	public static int coinsEarnKnockoutLose = 20;
	public static int matchesNeedToUpgradeLevel = 5;

	public static string INAPPKEY_BRAZIL_STADIUM = "com.example.soccergame.brazilstadium";
	public static string INAPPKEY_GERMANY_STADIUM = "com.example.soccergame.germanystadium";
	public static string INAPPKEY_UNLIMITED_ENERGY = "com.example.soccergame.unlimitedenergy";
	public static string INAPPKEY_REMOVEADS = "com.example.soccergame.removeads";
	public static string ratepopubUrl = "https://play.google.com/store/apps/details?id=com.example.soccergame";

	/// <summary>
	/// Set by InGameState_Script when the half-time walk-off starts, and cleared when the summary
	/// opens or the second half is set up.
	/// </summary>
	public static bool isHalfTimeAnimationRunning = false;

	public static int knockoutMatchNumber = 0;
	public static int knockoutTotalMatches = 4;
	public static ArrayList knockoutPlayingTeams = new ArrayList();
	public static ArrayList tournamentPlayingTeams = new ArrayList();

	public static void loadMySelectedTeam(){
		mySelectedTeam = PlayerPrefs.GetString("mySelectedTeam", string.Empty);
	}
	public static void saveMySelectedTeam(){
		PlayerPrefs.SetString("mySelectedTeam", mySelectedTeam);
		PlayerPrefs.Save();
	}

	public static int getCoins(){
		return PlayerPrefs.GetInt("coins", 0);
	}
	public static void updateCoins(int coins){
		PlayerPrefs.SetInt("coins", coins);
		PlayerPrefs.Save();
	}

	public static bool isKnockoutUnlocked(){
		return PlayerPrefs.GetInt("knockoutUnlocked", 0) == 1;
	}
	public static void unlockKnockout(){
		PlayerPrefs.SetInt("knockoutUnlocked", 1);
		PlayerPrefs.Save();
	}
	public static bool isTournamentUnlock(){
		return PlayerPrefs.GetInt("tournamentUnlocked", 0) == 1;
	}
	public static void unLockTournament(){
		PlayerPrefs.SetInt("tournamentUnlocked", 1);
		PlayerPrefs.Save();
	}

	public static void LoadKnockoutStaticVariablesValue(){
		knockoutMatchNumber = PlayerPrefs.GetInt("knockoutMatchNumber", 0);
		knockoutPlayingTeams = new ArrayList();
		string teams = PlayerPrefs.GetString("knockoutPlayingTeams", string.Empty);
		// Splitting an empty string would give one empty team name, so an empty save yields an
		// empty list instead.
		if(teams != string.Empty){
			knockoutPlayingTeams.AddRange(teams.Split(','));
		}
	}
	public static void SaveKnockoutStaticVariablesValue(){
		PlayerPrefs.SetInt("knockoutMatchNumber", knockoutMatchNumber);
		// The teams go in as one string, in list order, so the load method gets them back in the
		// same order.
		PlayerPrefs.SetString("knockoutPlayingTeams", string.Join(",", knockoutPlayingTeams.ToArray()));
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Clears the run in memory and writes the cleared values, so a later load starts from match 0
	/// with no teams.
	/// </summary>
	public static void KnockoutQuitAndResetStaticVariables(){
		knockoutMatchNumber = 0;
		knockoutPlayingTeams = new ArrayList();
		SaveKnockoutStaticVariablesValue();
	}

	public static void SavetournamentStaticVariablesValue(){
		GameStorage.Save(tournamentPlayingTeams);
	}
	public static void tournamentQuitAndResetStaticVariables(){
		// The emptied list replaces the stored one as well as the one in memory.
		tournamentPlayingTeams = new ArrayList();
		GameStorage.Save(tournamentPlayingTeams);
	}
}
