/*
 * Walks the main menu scene's screens by clicking named buttons, then reads labels, sprites and
 * saved preferences and checks which menu clones are present after each step. Each test begins in
 * the main menu with a fresh save folder, as GameTest sets up. Tests that need the mode selection
 * save a team first through OpenModes, since without a saved team Play opens the team selection.
 * Coins, unlocks, knockout progress and achievements are set through the game's own static calls
 * before clicking, and the tests then check both the screen and what was saved.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static void SaveTeam(string team)
	{
		GameConstants.mySelectedTeam = team;
		GameConstants.saveMySelectedTeam();
	}

	// From the main menu, with a saved team, to the mode selection.
	static void OpenModes()
	{
		// The team must be saved before the scene loads so that Play skips the team selection.
		SaveTeam("BRA");
		Application.LoadLevel("MainMenuScene");
		Frames(2);
		Click("PlayButton");
	}

	[Fact]
	public void PlayOpensTeamSelectionFirstThenModeSelection()
	{
		Click("PlayButton");
		// With no team saved, Play opens the team selection on PAK.
		Assert.Equal("PAK", Sprite("Team1Logo"));
		Assert.Null(Find("MainMenu(Clone)"));
		Click("NextButton");
		Assert.NotNull(Find("SelectionMenu(Clone)"));
		// Next saves the team shown, here PAK.
		Assert.Equal("PAK", PlayerPrefs.GetString("mySelectedTeam", ""));
		Click("BackButton");
		// With a team now saved, Play goes straight to the mode selection.
		Click("PlayButton");
		Assert.NotNull(Find("SelectionMenu(Clone)"));
	}

	[Fact]
	public void MainMenuButtons()
	{
		Click("RateUsButton");
		// Rating marks the app as rated, and the leaderboard button below leaves that flag set.
		Assert.True(ControllerScript.hasUserRatedApp());
		Assert.Contains("open url: " + GameConstants.ratepopubUrl, log.ToString());
		Click("StoreButton");
		Assert.Contains("open url: https://play.google.com/store/apps/details?id=com.example.soccergame", log.ToString());
		Click("MoreGamesButton");
		Assert.Contains("ads: OnMoreGames", log.ToString());
		Click("SettingsButton");
		Assert.NotNull(Find("SettingsMenu(Clone)"));
		Click("LeaderboardButton");
		Assert.True(ControllerScript.hasUserRatedApp());
		Click("StadiumsButton");
		Assert.Equal("FRANCE", Text("StadiumName"));
	}

	[Fact]
	public void TeamSelectionArrowsFlagsAndBack()
	{
		Click("PlayButton");
		Click("DownArrow");
		// From PAK, down shows BRA, and two ups show VIE, so the order runs VIE, PAK, BRA.
		Assert.Equal("BRA", Sprite("Team1Logo"));
		Click("UpArrow");
		Click("UpArrow");
		Assert.Equal("VIE", Sprite("Team1Logo"));
		// A flag click selects that team, and down from GER shows IND.
		Click("GER");
		Assert.Equal("GER", Text("TeamName"));
		Click("DownArrow");
		Assert.Equal("IND", Sprite("Team1Logo"));
		Click("BackButton");
		Assert.NotNull(Find("MainMenu(Clone)"));
		Click("SettingsButton");
		// Opened from the settings, the team selection replaces the main menu, and Back returns to
		// the settings with the main menu under them.
		Click("ChangeTeamButton");
		Assert.Null(Find("MainMenu(Clone)"));
		Click("BackButton");
		Assert.NotNull(Find("SettingsMenu(Clone)"));
		Assert.NotNull(Find("MainMenu(Clone)"));
		// With ITA saved, the selection opens on ITA, and down shows JPN.
		SaveTeam("ITA");
		Click("ChangeTeamButton");
		Click("DownArrow");
		Assert.Equal("JPN", Sprite("Team1Logo"));
	}

	[Fact]
	public void ChangingTheTeamAsksThenSavesAndResetsProgress()
	{
		OpenModes();
		GameConstants.knockoutMatchNumber = 2;
		// Knockout progress of 2 is saved first so that the reset can be seen.
		GameConstants.SaveKnockoutStaticVariablesValue();
		Click("BackButton");
		Click("SettingsButton");
		Click("ChangeTeamButton");
		Click("GER");
		Click("NextButton");
		// Cancel keeps the saved team.
		Click("CancelButton");
		Assert.Equal("BRA", GameConstants.mySelectedTeam);
		Assert.Equal("BRA", PlayerPrefs.GetString("mySelectedTeam", ""));
		Click("BackButton");
		Click("SettingsButton");
		Click("ChangeTeamButton");
		Click("ITA");
		Click("NextButton");
		Assert.Contains("ITA", Text("Description"));
		Click("ConfirmButton");
		Assert.Equal("ITA", PlayerPrefs.GetString("mySelectedTeam", ""));
		// Confirming saves ITA and resets knockout progress to 0. The default of -1 makes a
		// missing key fail.
		Assert.Equal(0, PlayerPrefs.GetInt("knockoutMatchNumber", -1));
		Assert.NotNull(Find("SelectionMenu(Clone)"));
	}

	[Fact]
	public void HeaderBarShowsTeamCoinsLevelAndAchievements()
	{
		SaveTeam("JPN");
		GameConstants.updateCoins(750);
		AchievementManager.UnlockAchievement(AchievementManager.AchievementNames.DRAWAMATCH);
		AchievementManager.UnlockAchievement(AchievementManager.AchievementNames.WIN10MATCHES);
		Application.LoadLevel("MainMenuScene");
		Frames(2);
		Assert.Equal("JPN", Sprite("TeamFlag"));
		Assert.Equal("750", Text("Coins"));
		// Expected values for 750 coins and two unlocked achievements.
		Assert.Equal("3", Text("Level"));
		Assert.Equal("2 of 10", Text("Achievements"));
	}

	[Fact]
	public void LockedModeWithTooFewCoinsShowsTheCoinsAlert()
	{
		OpenModes();
		GameConstants.updateCoins(320);
		Click("KnockoutButton");
		// 320 coins against the 500 cost of knockout gives 180 more needed.
		Assert.Equal("180 More Needed", Text("Description"));
		Assert.Equal("KnockOut Mode", Text("ItemName"));
		Click("CancelButton");
		Assert.Null(Find("CoinsAlertDialog(Clone)"));
		Click("TournamentButton");
		// Tournament costs 1000. OK on the alert goes to the store and closes the mode selection.
		Assert.Equal("1000", Text("ItemCost"));
		Click("OKButton");
		Assert.NotNull(Find("StoreMenu(Clone)"));
		Assert.Null(Find("SelectionMenu(Clone)"));
	}

	[Fact]
	public void UnlockingKnockoutPaysGrantsTheAchievementAndOpensIt()
	{
		OpenModes();
		GameConstants.updateCoins(600);
		Click("KnockoutButton");
		Assert.Equal("Unlock KNOCKOUT MODE for 500 coins", Text("Description"));
		Click("ConfirmButton");
		// 600 - 500 leaves 100 coins.
		Assert.Equal(100, GameConstants.getCoins());
		Assert.True(GameConstants.isKnockoutUnlocked());
		Assert.True(AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.UNLOCKKNOCKOUT));
		Assert.NotNull(Find("AchievementDialog(Clone)"));
		Assert.NotNull(Find("KnockoutLevelsMenu(Clone)"));
		Click("BackButton");
		Assert.Null(Find("KnockoutLock"));
		// Now unlocked, the mode opens directly, and the coins stay at 100.
		Click("KnockoutButton");
		Assert.NotNull(Find("KnockoutLevelsMenu(Clone)"));
		Assert.Equal(100, GameConstants.getCoins());
	}

	[Fact]
	public void QuickMatchTrainingAndBack()
	{
		OpenModes();
		Click("QuickMatchButton");
		Assert.NotNull(Find("StadiumSelectMenu(Clone)"));
		Click("BackButton");
		Click("TrainingButton");
		// Training loads the match scene directly, with no stadium or opponent screens.
		Assert.Equal("Football_Match", Application.loadedLevelName);
		Assert.Equal(GameModeManager.GameMode.TRAINING, GameModeManager.mode);
		Application.LoadLevel("MainMenuScene");
		Frames(2);
		Click("PlayButton");
		Click("BackButton");
		Assert.NotNull(Find("MainMenu(Clone)"));
		// Returning to the main menu calls the ads hook.
		Assert.Contains("ads: OnMainMenu", log.ToString());
	}

	[Fact]
	public void StadiumsTwoAndThreeAreLockedUntilPaidFor()
	{
		OpenModes();
		Click("QuickMatchButton");
		Assert.NotNull(Find("Stadium2Lock"));
		Click("Stadium3Button");
		// Stadium 3 costs 600.
		Assert.Equal("600", Text("ItemCost"));
		Click("CancelButton");
		GameConstants.updateCoins(1000);
		Click("Stadium2Button");
		Click("CancelButton");
		Click("Stadium3Button");
		// Buying stadium 3 leaves 1000 - 600 = 400 coins, leaves stadium 2 locked, selects 3 and
		// goes on to the versus screen.
		Click("ConfirmButton");
		Assert.False(ControllerScript.isStadiumUnlock("stadium2"));
		Assert.Equal(3, ControllerScript.getCurrentSelectedStadium());
		Assert.NotNull(Find("VersusMenu(Clone)"));
		Application.LoadLevel("MainMenuScene");
		Frames(2);
		Click("StadiumsButton");
		Click("Stadium2Button");
		// Bought from the stadiums screen, stadium 2 takes 300 of the 400, leaving 100.
		Click("ConfirmButton");
		Assert.Equal(100, GameConstants.getCoins());
		Application.LoadLevel("MainMenuScene");
		Frames(2);
		Click("StadiumsButton");
		Assert.Equal("BRAZIL", Text("StadiumName"));
		Assert.Null(Find("Stadium2Lock"));
		Click("Stadium1Button");
		Assert.Equal(1, ControllerScript.getCurrentSelectedStadium());
	}

	[Fact]
	public void CountryChosenOnTheMapIsTheOpponentOfTheMatch()
	{
		OpenModes();
		Click("QuickMatchButton");
		Click("Stadium1Button");
		Assert.Equal("BRA", Text("Team1Name"));
		Click("NextButton");
		Click("Continent5Button");
		// Continent 5 has no fourth country.
		Assert.Null(Find("Country4"));
		Click("KOR");
		Frames(2);
		Assert.Equal("Football_Match", Application.loadedLevelName);
		// The flag clicked becomes the match's second team.
		Assert.Equal("KOR", Text("Team2Name"));
	}

	[Fact]
	public void KnockoutBracketVersusAchievementsAndStart()
	{
		OpenModes();
		// Unlocked without paying, so the coins play no part.
		GameConstants.unlockKnockout();
		Click("KnockoutButton");
		ArrayList teams = GameConstants.knockoutPlayingTeams;
		Assert.Equal(4, teams.Count);
		Assert.DoesNotContain("BRA", teams.ToArray());
		// Four opponents, none of them the player's BRA and no two the same.
		Assert.Equal(4, new System.Collections.Generic.HashSet<object>(teams.ToArray()).Count);
		Assert.Equal("ROUND OF 16", Text("MatchTitle"));
		Assert.Equal(teams[3], Sprite("Flag4"));
		// Only the first bracket slot is uncovered.
		Assert.Null(Find("Cover1"));
		Assert.NotNull(Find("Cover2"));
		Click("NextButton");
		// Next makes the first opponent the match's second team, and the versus screen shows it.
		Assert.Equal(teams[0], ControllerScript.team2);
		Click("Stadium1Button");
		Assert.Equal(teams[0], Text("Team2Name"));
		Click("NextButton");
		Assert.NotNull(Find("StartMatchButton"));
		// Back from the versus screen and Next again shows the start button once more.
		Click("BackButton");
		Click("NextButton");
		Click("StartMatchButton");
		Frames(2);
		Assert.Equal("Football_Match", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsMusicShareResetsTutorialAndClose()
	{
		Click("SettingsButton");
		Click("MusicButton");
		Assert.Equal("BtnOff", Sprite("MusicButton"));
		Assert.False(ControllerScript.isSoundOn());
		Assert.Contains("sound: stop MenuMusic", log.ToString());
		Click("MusicButton");
		// The search starts at the stop entry, so the play entry must come after it.
		Assert.Contains("sound: play MenuMusic", log.ToString().Substring(log.ToString().IndexOf("sound: stop")));
		Click("ShareButton");
		// The share button turns sharing off.
		Assert.False(ControllerScript.isFacebookSharingEnabled());
		GameConstants.knockoutMatchNumber = 3;
		GameConstants.SaveKnockoutStaticVariablesValue();
		Click("ResetKnockoutButton");
		Assert.Equal("All your progress will be lost ? ", Text("Description"));
		Click("CancelButton");
		// Cancel keeps the saved progress of 3.
		Assert.Equal(3, PlayerPrefs.GetInt("knockoutMatchNumber", 0));
		Click("ResetKnockoutButton");
		Click("ConfirmButton");
		// Confirm writes 0. The default of 3 makes a missing key fail.
		Assert.Equal(0, PlayerPrefs.GetInt("knockoutMatchNumber", 3));
		// A saved tournament of one team. Load reads it back into tournamentPlayingTeams after
		// each answer.
		GameStorage.Save(new ArrayList { new tournamentTeam() });
		Click("ResetTournamentButton");
		Click("CancelButton");
		GameStorage.Load();
		Assert.Single(GameConstants.tournamentPlayingTeams);
		Click("ResetTournamentButton");
		Click("ConfirmButton");
		GameStorage.Load();
		Assert.Empty(GameConstants.tournamentPlayingTeams);
		Click("TutorialButton");
		Assert.NotNull(Find("TutorialMenu(Clone)"));
		Click("CloseButton");
		// Closing the tutorial also closes the settings.
		Assert.Null(Find("SettingsMenu(Clone)"));
	}

	// A listener lasts for its own dialog and, in the settings, for its own menu: a later dialog must not call it.
	[Fact]
	public void DialogListenersLastForTheirOwnDialogOnly()
	{
		GameConstants.knockoutMatchNumber = 3;
		GameConstants.SaveKnockoutStaticVariablesValue();
		Click("SettingsButton");
		Click("ResetKnockoutButton");
		Click("CloseButton");
		Find("AlertDialog(Clone)").SetActive(false); // left open under the next menu's dialog
		Click("SettingsButton");
		Click("ResetTournamentButton");
		Click("ConfirmButton");
		// Confirming the tournament reset must not run the earlier knockout reset, so progress
		// stays at 3.
		Assert.Equal(3, PlayerPrefs.GetInt("knockoutMatchNumber", 0));
		Click("CloseButton");
		OpenModes();
		Click("BackButton");
		Click("SettingsButton");
		Click("ResetKnockoutButton");
		Click("ConfirmButton");
		Click("CloseButton");
		Click("PlayButton");
		GameConstants.updateCoins(2000);
		Click("TournamentButton");
		Click("CancelButton");
		// Cancelling the tournament unlock leaves the mode selection open.
		Assert.Equal(MenuManager.MenuState.SELECTION_MENU, MenuManager.state);
		Click("KnockoutButton");
		Click("ConfirmButton");
		Assert.True(GameConstants.isKnockoutUnlocked());
		Assert.False(GameConstants.isTournamentUnlock());
		// Only knockout is paid for: 2000 - 500 = 1500, and tournament stays locked.
		Assert.Equal(1500, GameConstants.getCoins());
	}

	[Fact]
	public void AchievementsShowRecordsAndGoBack()
	{
		ControllerScript.recordAMatchComplete();
		ControllerScript.recordAMatchComplete();
		ControllerScript.recordAMatchWon();
		// 1000 coins earn one achievement, so the screen shows 1 of 10.
		GameConstants.updateCoins(1000);
		Click("AchievementsButton");
		Assert.Equal("2", Text("MatchesPlayed"));
		Assert.Equal("1", Text("MatchesWon"));
		Assert.Equal("1 of 10", Text("Achievements"));
		Assert.Equal("IconTick", Sprite("EARN1000COINS"));
		Assert.Equal("IconCross", Sprite("DRAWAMATCH"));
		Assert.Null(Find("StartMatchButton"));
		Frames(200);
		// After 200 frames the win rate shows one win out of two matches, 50%.
		Assert.Equal("50%", Text("WinPercentage"));
		Click("HelpButton");
		// The help dialog has only a confirm button.
		Assert.Null(Find("CancelButton"));
		Click("ConfirmButton");
		Click("BackButton");
		Assert.NotNull(Find("MainMenu(Clone)"));
	}

	[Fact]
	public void RateUsDialogAndSlidingMenu()
	{
		Click("KnobArrowButton");
		// The knob opens the sliding menu and stops time, and a second click closes it and
		// restores time.
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Find("SlidingRateUsButton"));
		Click("SlidingRateUsButton");
		Assert.Contains("open url: " + GameConstants.ratepopubUrl, log.ToString());
		Assert.True(ControllerScript.hasUserRatedApp());
		// Clearing all preferences resets the rated flag, so the Later check below starts from not
		// rated.
		PlayerPrefs.DeleteAll();
		Click("KnobArrowButton");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("SlidingRateUsButton"));
		// The dialog is created straight from its resource, without playing a match.
		Object.Instantiate(Resources.Load("SubMenus/RateUsDialog"));
		Click("LaterButton");
		Assert.Null(Find("RateUsDialog(Clone)"));
		Assert.False(ControllerScript.hasUserRatedApp());
		Object.Instantiate(Resources.Load("SubMenus/RateUsDialog"));
		Click("RateNowButton");
		Assert.Null(Find("RateUsDialog(Clone)"));
		Assert.True(ControllerScript.hasUserRatedApp());
	}

	[Fact]
	public void TournamentIsSavedAndLoadedWithItsTeams()
	{
		OpenModes();
		GameConstants.updateCoins(1000);
		Click("TournamentButton");
		Click("ConfirmButton");
		Frames(1);
		// Paying 1000 unlocks the tournament and makes PAK the first opponent.
		Assert.True(GameConstants.isTournamentUnlock());
		Assert.Equal("PAK", ControllerScript.team2);
		// The list is emptied before loading, so the names must come from what was saved.
		GameConstants.tournamentPlayingTeams = new ArrayList();
		GameStorage.Load();
		Assert.Equal(new[] { "BRA", "PAK", "CAN", "CHN" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<tournamentTeam>(GameConstants.tournamentPlayingTeams), t => t.name)));
		Click("NextButton");
		Assert.NotNull(Find("StadiumSelectMenu(Clone)"));
		Click("BackButton");
		Click("BackButton");
		Assert.NotNull(Find("SelectionMenu(Clone)"));
	}

	[Fact]
	public void FreshInstallLocksStadiumsOnce()
	{
		Assert.False(ControllerScript.isStadiumUnlock("stadium3"));
		ControllerScript.unlockStadium("stadium3");
		Application.LoadLevel("MainMenuScene");
		Frames(2);
		// Unlocking once and reloading the menu keeps stadium 3 unlocked, so the menu locks the
		// stadiums only on a fresh install.
		Assert.True(ControllerScript.isStadiumUnlock("stadium3"));
	}

	[Fact]
	public void ContinentsShareAllTeamsButThePlayers()
	{
		GameConstants.mySelectedTeam = "PAK";
		int shared = 0;
		for (int continent = 1; continent <= 6; continent++)
			shared += LevelSelectionManager.instance.teamsForContinent(continent).Length;
		// The six continents together hold every team except one, the player's PAK, which none of
		// them lists.
		Assert.Equal(ControllerScript.getArrayOfTeams().Length - 1, shared);
		Assert.DoesNotContain("PAK", LevelSelectionManager.instance.teamsForContinent(1));
	}
}
