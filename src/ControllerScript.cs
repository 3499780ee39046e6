/*
 * Holds session flags and PlayerPrefs-backed settings and counters shared by the menus and the
 * match scene. The public static fields keep values only for the running session. Each get/set
 * pair reads or writes a named PlayerPrefs key, and every method that writes one calls
 * PlayerPrefs.Save right away so the value survives a quit. Win counting also unlocks achievements
 * through AchievementManager.
 */
using UnityEngine;

public class ControllerScript : MonoBehaviour
{
	public static bool			sprintEnabled = false;
	public static bool			playerKickEnabled = false;
	public static bool			playerPassEnabled = false;
	public static bool			playerForceSnatchEnabled = false;
	public static bool			playerGoldenShoeEnabled = false;
	
	public static string winningTeam;
	public static bool matchDraw = false;
	public static string team1=string.Empty;
	public static string team2=string.Empty;
	public static string tournamentPlaayingTeam =string.Empty;
	public static bool isTorunament = false;
	public static bool isRatesUS = false;
	public static bool isGameEnd;
	public static int rateCount=1;
	public static int timeFactor=1;
	/// <summary>
	/// The loading menu is spawned first so it is on screen while the match scene loads
	/// asynchronously.
	/// </summary>
	public static void LoadGamePlayScene(){

		Instantiate (Resources.Load ("SubMenus/LoadingMenu"));
		Application.LoadLevelAsync("Football_Match");
	}
	/// <summary>
	/// Builds a new array on each call, so a caller can modify its copy without affecting other
	/// callers.
	/// </summary>
	public static string[] getArrayOfTeams(){
		return new[]{"PAK","BRA","CAN","CHN","COL",
			"ESP","GER","IND","ITA","JPN","KOR",
			"MAS","MEX","BEL","QAT","THA","TUR","USA",
			"VIE"};
	}
	public static bool isFacebookSharingEnabled(){
		return PlayerPrefs.GetInt ("FacebookSharing", 1) == 1;
	}
	public static void toggleFacebookSharingOnOff(int flag){
		PlayerPrefs.SetInt ("FacebookSharing",flag);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Radar and sound default to on (1) when their key has never been written. The rating and
	/// tutorial flags below default to 0, which reads as false.
	/// </summary>
	public static bool isRadarOn(){
		return 1== PlayerPrefs.GetInt ("radarEnabled", 1);
		
	}
	public static void toggleRadarOnOff(bool shouldRadarEnabled){
		if (shouldRadarEnabled) {
			PlayerPrefs.SetInt ("radarEnabled",1);
		}else{
			PlayerPrefs.SetInt ("radarEnabled",0);	
		}
		PlayerPrefs.Save();
	}
	public static bool isSoundOn(){
		return 1== PlayerPrefs.GetInt ("soundEnabled", 1);
		
	}
	/// <summary>
	/// Besides storing the flag, this starts or stops audio at once: crowd sound inside the
	/// Football_Match scene, menu music anywhere else.
	/// </summary>
	public static void toggleSoundOnOff(bool shouldSoundEnabled){
		if (shouldSoundEnabled) {
			PlayerPrefs.SetInt ("soundEnabled",1);
			if(Application.loadedLevelName=="Football_Match"){
				SoundEffectManager.instance.playCrowdSound();
			}else{
				MenuMusicController.instance.play();
			}
		} else {
			PlayerPrefs.SetInt("soundEnabled",0);
			MenuMusicController.instance.stop();
			if(Application.loadedLevelName=="Football_Match"){
				SoundEffectManager.instance.stopCrowdSound();
			}else{
				MenuMusicController.instance.stop();
			}
		}
		PlayerPrefs.Save();
	}
	public static MenuMusicController getBGMController(){
		return GameObject.FindGameObjectWithTag("BGMController").GetComponent<MenuMusicController>();
	}
	
	public static void userHasRatedApp(){
		PlayerPrefs.SetInt("isRatesUS", 1);
		PlayerPrefs.Save();
	}
	public static bool hasUserRatedApp(){
		return PlayerPrefs.GetInt ("isRatesUS", 0) == 1;
	}
	
	public static void userHasViewedTutorial(){
		PlayerPrefs.SetInt("ViewedTutorial", 1);
		PlayerPrefs.Save();
	}

	public static bool hasUserViewedTutorial(){
		return PlayerPrefs.GetInt ("ViewedTutorial", 0) == 1;
	}

	public static void submitScoreToLeaderBoard(int score, string leaderboard_key){

	}
	public static void displayLeaderBoard(string leaderboard_key){
		
	}
	public static int totalNumberOfMatchesPlayed(){
		return PlayerPrefs.GetInt("MatchedPlayed", 0);
	}
	
	/// <summary>
	/// Reads, increments and writes the MatchedPlayed key, so the first call stores 1.
	/// </summary>
	public static void recordAMatchComplete(){
		
		int matchesPlayed = totalNumberOfMatchesPlayed();
		
		matchesPlayed++;
		PlayerPrefs.SetInt("MatchedPlayed", matchesPlayed);
		
		PlayerPrefs.Save();
	}
	
	public static int totalNumberOfMatchesWon(){
		return PlayerPrefs.GetInt("MatchedWon", 0);
	}
	public static int totalNumberOfContinounsMatchesWon(){
		return PlayerPrefs.GetInt("ContinounsMatchedWon", 0);
	}
	
	/// <summary>
	/// Raises both the total win count and the consecutive win count by one. An achievement fires
	/// only when a count lands exactly on its threshold: a stored total of 9 becomes 10 and shows
	/// the dialog, unless AchievementManager reports that achievement as already unlocked.
	/// </summary>
	public static void recordAMatchWon(){
		
		int matchesWon = totalNumberOfMatchesWon();
		
		matchesWon++;
		if(matchesWon == 10){
			if(!AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.WIN10MATCHES)){
				Instantiate(Resources.Load("SubMenus/AchievementDialog"));
				AchievementManager.UnlockAchievement(AchievementManager.AchievementNames.WIN10MATCHES);
			}

		}
		PlayerPrefs.SetInt("MatchedWon", matchesWon);
		
		matchesWon = totalNumberOfContinounsMatchesWon();
		
		matchesWon++;
		if(matchesWon == 5){
			if(!AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.WIN5CONTINOUSMATHCES)){
				Instantiate(Resources.Load("SubMenus/AchievementDialog"));
				AchievementManager.UnlockAchievement(AchievementManager.AchievementNames.WIN5CONTINOUSMATHCES);
			}

		}
		
		PlayerPrefs.SetInt("ContinounsMatchedWon", matchesWon);

		PlayerPrefs.Save();
	}
	
	public static string getSocialSharingMessage(){
		return "Yeay..!!! I just beat "+team2+" in #ZalbeVel Soccer iPhone Game i.e. https://itunes.apple.com/app/id"+GameConstants.ratepopubUrl;
	}
	public static void setGamePlayTimeFactor(int factor){
		PlayerPrefs.SetInt("GamePlayTimeCounter", factor);
		PlayerPrefs.Save();
	}
	public static int getGamePlayTimeFactor(){
		// Returns 3 when no factor has been stored yet.
		return PlayerPrefs.GetInt("GamePlayTimeCounter", 3);
	}

	public static void setCurrentSelectedStadium(int stadium){
		PlayerPrefs.SetInt("CurrentSelectedStadium", stadium);
		PlayerPrefs.Save();
	}
	public static int getCurrentSelectedStadium(){
		return PlayerPrefs.GetInt("CurrentSelectedStadium",1);
	}
	/// <summary>
	/// A stadium whose key was never written reads as unlocked because the default is 1; only an
	/// explicit 0 locks it.
	/// </summary>
	public static bool isStadiumUnlock(string stadium){
		return PlayerPrefs.GetInt(stadium,1)==1;
	}
	public static void unlockStadium(string stadium){
		PlayerPrefs.SetInt(stadium,1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Writes 0 for stadium2 and stadium3, so isStadiumUnlock reports them as locked until
	/// unlockStadium sets them back to 1.
	/// </summary>
	public static void lockStadiums(){
		PlayerPrefs.SetInt("stadium2",0);
		PlayerPrefs.SetInt("stadium3",0);
		PlayerPrefs.Save();
	}
	
 }
