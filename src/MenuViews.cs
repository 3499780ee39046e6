/*
 * Builds each menu and the main menu scene in code. Every builder creates a root object, adds its
 * listener script, then hangs labels, sprites and buttons under it through the Views helpers. It
 * stores on that listener the parts the listener needs. Buttons are wired to listener methods, so
 * the listener must exist before its buttons are made. Each builder returns its root GameObject,
 * which Views.Register maps to a prefab path; MainMenuScene instead fills the scene with the music
 * node and the UI root whose MenuManager opens the first menu.
 */
using UnityEngine;

// MainMenuScene and the menus' prefabs.
public class MenuViews
{
	/// <summary>
	/// Order matters here, because Unity runs Awake as each component is added to an active object.
	/// The AudioSource goes on before MenuMusicController, whose Awake calls play and reads that
	/// AudioSource. MenuManager goes on last, so its Awake builds the first menu after the other
	/// managers on the UI root are set up, TeamSelectionManager with its static instance among
	/// them.
	/// </summary>
	public static void MainMenuScene ()
	{
		GameObject music = Views.Node ("MenuMusic", null, "BGMController");
		music.AddComponent<AudioSource> ();
		music.AddComponent<MenuMusicController> ();
		Views.Add<GoogleAnalytics> (null, "GoogleAnalytics");
		GameObject ui = Views.Node ("UI Root", null, "UI");
		ui.AddComponent<AdController> ();
		ui.AddComponent<LevelSelectionManager> ();
		ui.AddComponent<TeamSelectionManager> ();
		ui.AddComponent<MenuManager> ();
	}

	/// <summary>
	/// The root carries the MainMenu tag. Only the more games button is kept on the listener; the
	/// other buttons act just through their click handlers.
	/// </summary>
	public static GameObject MainMenu ()
	{
		MainMenuListener menu = Views.Add<MainMenuListener> (null, "MainMenu", "MainMenu");
		GameObject root = menu.gameObject;
		Views.Button (root, "PlayButton", menu.PlayButtonClicked);
		Views.Button (root, "SettingsButton", menu.SettingsButtonClicked);
		Views.Button (root, "RateUsButton", menu.RateUsButtonClicked);
		Views.Button (root, "StoreButton", menu.StoreButtonClicked);
		menu.moreGamesButton = Views.Button (root, "MoreGamesButton", menu.MoreGamesButtonClicked);
		Views.Button (root, "FacebookButton", menu.FacebookButtonClicked);
		Views.Button (root, "LeaderboardButton", menu.LeaderboardButtonClicked);
		Views.Button (root, "RateUsDialogButton", menu.RateUsDialog);
		Views.Button (root, "BeachSoccerButton", menu.openBeachScoccer);
		Views.Button (root, "AchievementsButton", menu.openPlayersAchievementMenu);
		Views.Button (root, "StadiumsButton", menu.openStadiumSelectionMenu);

		// The header bar is a child of the menu root, so it goes when the root is destroyed; its
		// flag and three labels are stored on its own listener.
		HeaderBarListener bar = Views.Add<HeaderBarListener> (root, "HeaderBar");
		bar.teamFlag = Views.Sprite (bar.gameObject, "TeamFlag");
		bar.coinsLabel = Views.Label (bar.gameObject, "Coins");
		bar.levelLabel = Views.Label (bar.gameObject, "Level");
		bar.achievementsLabel = Views.Label (bar.gameObject, "Achievements");
		Views.Button (bar.gameObject, "HeaderMoreGamesButton", bar.MoreGamesButtonClicked);
		SlidingMenu (root);
		return root;
	}

	/// <summary>
	/// The knob, Facebook and rate us buttons are children of slidingBackground, not of the panel
	/// itself. The knob is kept as its UISprite, taken from the GameObject that Views.Button
	/// returns.
	/// </summary>
	public static void SlidingMenu (GameObject parent)
	{
		MoreGamesSlidingMenuManager menu = Views.Add<MoreGamesSlidingMenuManager> (parent, "SlidingMenu");
		menu.slidingBackground = Views.Sprite (menu.gameObject, "SlidingBackground", "slidingBackground").gameObject;
		menu.transparentBackgroudImage = Views.Sprite (menu.gameObject, "TransparentBackground", "transparent").gameObject;
		menu.knobArrowSprite = Views.Button (menu.slidingBackground, "KnobArrowButton", menu.knobArrowButtonClicked, "knobArrow").GetComponent<UISprite> ();
		menu.facebookButton = Views.Button (menu.slidingBackground, "SlidingFacebookButton", menu.facebookButtonClicked);
		menu.rateUsButton = Views.Button (menu.slidingBackground, "SlidingRateUsButton", menu.rateusButtonClicked);
	}

	public static GameObject TeamSelectMenu ()
	{
		TeamSelectionMenuListener menu = Views.Add<TeamSelectionMenuListener> (null, "TeamSelectMenu");
		GameObject root = menu.gameObject;
		menu.team1Logo = Views.Sprite (root, "Team1Logo");
		menu.teamName = Views.Label (root, "TeamName");
		Views.Button (root, "DownArrow", menu.downArrowClicked);
		Views.Button (root, "UpArrow", menu.upArrowClicked);
		Views.Button (root, "NextButton", menu.nextButtonClicked);
		// backButtonClicked takes an int, so the handler is a lambda that passes 0.
		Views.Button (root, "BackButton", () => menu.backButtonClicked (0));
		GameObject flags = Views.Node ("Flags", root);
		// There is one flag button per team, named and drawn with the team's name. flag is
		// declared inside the loop, so each lambda captures its own variable: it is null when the
		// lambda is made but holds the button by the time a click runs it, so each click passes
		// its own flag.
		foreach (string team in ControllerScript.getArrayOfTeams ()) {
			GameObject flag = null;
			flag = Views.Button (flags, team, () => menu.sliderFlagButtonClicked (flag), team);
		}
		return root;
	}

	public static GameObject SelectionMenu ()
	{
		SelectionMenuListener menu = Views.Add<SelectionMenuListener> (null, "SelectionMenu", "SelectionMenu");
		GameObject root = menu.gameObject;
		GameObject items = menu.menuItemsWidget = Views.Node ("MenuItems", root);
		Views.Button (items, "QuickMatchButton", menu.OpenQucikGame);
		// Each lock icon is a child sprite inside its mode's button, and only its GameObject is
		// kept on the listener.
		menu.lockIconKnockoutGameObject = Views.Sprite (Views.Button (items, "KnockoutButton", menu.OpenKnockout), "KnockoutLock", "IconLock").gameObject;
		menu.lockIconTournamentGameObject = Views.Sprite (Views.Button (items, "TournamentButton", menu.Opentournament), "TournamentLock", "IconLock").gameObject;
		Views.Button (items, "TrainingButton", menu.OpenTraningMatch);
		Views.Button (items, "RemoveAdsButton", menu.OpenRemoveAdsDialog);
		Views.Button (items, "RateUsDialogButton", menu.OpenRateUsDialog);
		Views.Button (root, "StoreButton", menu.openStoreMenu);
		Views.Button (root, "BackButton", menu.BackButtonClicked);
		return root;
	}

	public static GameObject StadiumSelectMenu ()
	{
		StadiumSelectionMenu menu = Views.Add<StadiumSelectionMenu> (null, "StadiumSelectMenu", "StadiumSelectionMenu");
		GameObject root = menu.gameObject;
		GameObject items = menu.menuItemsWidget = Views.Node ("MenuItems", root);
		menu.stadiumNameLabel = Views.Label (root, "StadiumName");
		// Stadium 1 gets no lock icon, while stadiums 2 and 3 each get an IconLock sprite inside
		// their button, kept as lockStadium_2 and lockStadium_3.
		Views.Button (items, "Stadium1Button", menu.stadiumOneButtonClicked, "stadium1");
		menu.lockStadium_2 = Views.Sprite (Views.Button (items, "Stadium2Button", menu.stadiumTwoButtonClicked, "stadium2"), "Stadium2Lock", "IconLock").gameObject;
		menu.lockStadium_3 = Views.Sprite (Views.Button (items, "Stadium3Button", menu.stadiumThreeButtonClicked, "stadium3"), "Stadium3Lock", "IconLock").gameObject;
		menu.nextButtonGameObject = Views.Button (root, "NextButton", menu.nextButtonClicekd);
		Views.Button (root, "BackButton", menu.backButtonClicked);
		return root;
	}

	public static GameObject VersusMenu ()
	{
		// The listener is added first, so its Awake has set ControllerScript.team2 for a knockout
		// before the two name labels and their HudScript components exist.
		VersusMenuListener menu = Views.Add<VersusMenuListener> (null, "VersusMenu");
		GameObject root = menu.gameObject;
		Views.Label (root, "Team1Name").gameObject.AddComponent<HudScript> ();
		Views.Label (root, "Team2Name").gameObject.AddComponent<HudScript> ();
		Views.Button (root, "NextButton", menu.nextButtonClicked);
		return root;
	}

	public static GameObject PlayerAchievementsMenu ()
	{
		AchievementsMenuListener menu = Views.Add<AchievementsMenuListener> (null, "PlayerAchievementsMenu");
		GameObject root = menu.gameObject;
		GameObject items = menu.menuItemsWidget = Views.Node ("MenuItems", root);
		menu.percentageSliderLabel = Views.Label (items, "WinPercentage");
		menu.progressSlider = Views.Add<UISlider> (items, "ProgressSlider");
		menu.achievementsLabel = Views.Label (items, "Achievements");
		menu.levelLabel = Views.Label (items, "Level");
		menu.totalMatchesPlayed = Views.Label (items, "MatchesPlayed");
		menu.totalMatchesWon = Views.Label (items, "MatchesWon");
		menu.increaseLevel = Views.Label (items, "IncreaseLevel");
		// There is one status sprite per achievement name, each named after it. The sprite at
		// index i belongs to the i-th name that Enum.GetNames returns, so the array keeps the
		// enum's length and order.
		string[] achievements = System.Enum.GetNames (typeof(AchievementManager.AchievementNames));
		menu.achievementsStatusArrary = new UISprite[achievements.Length];
		for (int i = 0; i < achievements.Length; i++) {
			menu.achievementsStatusArrary [i] = Views.Sprite (items, achievements [i]);
		}
		menu.nextBtn = Views.Button (root, "StartMatchButton", menu.startMatchButtonClicked);
		Views.Button (root, "BackButton", menu.backButtonClicked);
		Views.Button (root, "HelpButton", menu.progressBarHelpButton);
		return root;
	}

	public static GameObject KnockoutLevelsMenu ()
	{
		KnockoutLevelsMenuManager menu = Views.Add<KnockoutLevelsMenuManager> (null, "KnockoutLevelsMenu");
		GameObject root = menu.gameObject;
		GameObject items = menu.menuItemsWidget = Views.Node ("MenuItems", root);
		menu.matchTitleLabel = Views.Label (root, "MatchTitle");
		menu.arrowPointingCurrentMatch = Views.Sprite (root, "Arrow", "arrow").gameObject;
		// There is one flag per knockout match, and flag i+1 sits at x = i * 100. With four
		// matches, the flags stand at 0, 100, 200 and 300, each with a flagCover sprite as its
		// child.
		menu.arrayOfFlags = new UISprite[GameConstants.knockoutTotalMatches];
		for (int i = 0; i < menu.arrayOfFlags.Length; i++) {
			menu.arrayOfFlags [i] = Views.Sprite (items, "Flag" + (i + 1));
			menu.arrayOfFlags [i].transform.localPosition = new Vector3 (i * 100, 0, 0);
			Views.Sprite (menu.arrayOfFlags [i].gameObject, "Cover" + (i + 1), "flagCover");
		}
		Views.Button (root, "NextButton", menu.nextButtonClicked);
		Views.Button (root, "BackButton", menu.backButtonClicked);
		return root;
	}

	public static GameObject TournamentLevelsMenu ()
	{
		// This menu reuses MainMenuListener for its buttons and adds TorunametManagerScript to the
		// same root. That script's Start, which picks the opponent, runs only after this method
		// has returned.
		MainMenuListener menu = Views.Add<MainMenuListener> (null, "TournamentLevelsMenu");
		GameObject root = menu.gameObject;
		root.AddComponent<TorunametManagerScript> ();
		menu.moreGamesButton = Views.Button (root, "MoreGamesButton", menu.MoreGamesButtonClicked);
		// Next opens stadium selection, and back goes through PlayButtonClicked; both are
		// MainMenuListener handlers.
		Views.Button (root, "NextButton", menu.openStadiumSelectionMenu);
		Views.Button (root, "BackButton", menu.PlayButtonClicked);
		return root;
	}

	public static GameObject MapSelectionMenu ()
	{
		MapSelectionMenuListener menu = Views.Add<MapSelectionMenuListener> (null, "MapSelectionMenu");
		GameObject root = menu.gameObject;
		Views.Button (root, "Continent1Button", menu.oneButtonClicked);
		Views.Button (root, "Continent2Button", menu.twoButtonClicked);
		Views.Button (root, "Continent3Button", menu.threeButtonClicked);
		Views.Button (root, "Continent4Button", menu.fourButtonClicked);
		Views.Button (root, "Continent5Button", menu.fiveButtonClicked);
		Views.Button (root, "Continent6Button", menu.sixButtonClicked);
		Views.Button (root, "BackButton", menu.backButtonClicked);
		return root;
	}

	public static GameObject CountrySelectionMenu ()
	{
		CountrySelectionMenuListener menu = Views.Add<CountrySelectionMenuListener> (null, "CountrySelectionMenu");
		GameObject root = menu.gameObject;
		menu.countryButtonsParent = Views.Node ("Countries", root);
		// This makes four country buttons, Country1 to Country4. country is captured as in the
		// team flags, so a click passes its own button, and each button also carries a
		// CountrySelectionButtonListener.
		for (int i = 1; i <= 4; i++) {
			GameObject country = null;
			country = Views.Button (menu.countryButtonsParent, "Country" + i, () => menu.countryFlagButtonClicked (country));
			country.AddComponent<CountrySelectionButtonListener> ();
		}
		Views.Button (root, "BackButton", menu.backButtonClicked);
		return root;
	}

	public static GameObject SettingsMenu ()
	{
		SettingsMenuListener menu = Views.Add<SettingsMenuListener> (null, "SettingsMenu");
		GameObject root = menu.gameObject;
		// Only the music and share buttons and the selected team sprite are kept on the listener;
		// the other buttons just call their handlers.
		menu.musicStatus = Views.Button (root, "MusicButton", menu.MusicStatus);
		menu.shareStatus = Views.Button (root, "ShareButton", menu.facebookShareStatus);
		menu.selectedTeam = Views.Sprite (root, "SelectedTeam").gameObject;
		Views.Button (root, "ResetKnockoutButton", menu.ResetKnockout);
		Views.Button (root, "ResetTournamentButton", menu.ResetTournament);
		Views.Button (root, "ChangeTeamButton", menu.ChangeTeam);
		Views.Button (root, "TutorialButton", menu.OpenTutorial);
		Views.Button (root, "RestorePurchasesButton", menu.RestorePurchases);
		Views.Button (root, "SettingsLeaderboardButton", menu.OpenLeaderboard);
		Views.Button (root, "CloseButton", menu.CloseDialog);
		return root;
	}

	public static GameObject AlertDialog ()
	{
		AlertDialogManager dialog = Views.Add<AlertDialogManager> (null, "AlertDialog");
		GameObject root = dialog.gameObject;
		dialog.descriptionLabel = Views.Label (root, "Description");
		Views.Button (root, "ConfirmButton", dialog.confirmButtonClicked);
		// Only the cancel button is kept, as closeButton.
		dialog.closeButton = Views.Button (root, "CancelButton", dialog.cancelButtonClicked);
		return root;
	}

	public static GameObject CoinsAlertDialog ()
	{
		CoinsAlertMenuListener dialog = Views.Add<CoinsAlertMenuListener> (null, "CoinsAlertDialog");
		// Every part of this dialog sits under AlertBoxBody. GetButton is a plain sprite with no
		// click handler.
		GameObject body = dialog.alertBoxBody = Views.Node ("AlertBoxBody", dialog.gameObject);
		dialog.itemNameLabel = Views.Label (body, "ItemName");
		dialog.itemCostLabel = Views.Label (body, "ItemCost");
		dialog.descriptionLabel = Views.Label (body, "Description");
		dialog.getButton = Views.Sprite (body, "GetButton").gameObject;
		Views.Button (body, "OKButton", dialog.OKButtonClicked);
		Views.Button (body, "CancelButton", dialog.CancelButtonClicked);
		return dialog.gameObject;
	}

	public static GameObject Toast ()
	{
		ToastDialogManager toast = Views.Add<ToastDialogManager> (null, "Toast");
		// ToastDialogManager's Start copies the static message into this label, so the label must
		// be linked here, before Start runs after the build returns.
		toast.messageLabel = Views.Label (toast.gameObject, "Message");
		return toast.gameObject;
	}

	public static GameObject RateUsDialog ()
	{
		RateUsMenuListener dialog = Views.Add<RateUsMenuListener> (null, "RateUsDialog");
		Views.Button (dialog.gameObject, "RateNowButton", dialog.RateNowButtonClicked);
		Views.Button (dialog.gameObject, "LaterButton", dialog.LaterButtonClicked);
		return dialog.gameObject;
	}
}
