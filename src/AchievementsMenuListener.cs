/*
 * Drives the player achievements screen. Start may first unlock the coin achievement, then shows
 * or hides the level-up hint, fills the achievement count, the level and ten tick or cross icons,
 * and works out a win percentage from the match totals. Update then moves the progress slider
 * toward that percentage a little each frame. The back and start-match buttons read and write
 * MenuManager's static state: back returns to whichever menu put itself into previousState,
 * creates that menu's prefab and destroys this menu's root. Ad state is switched only when an
 * object tagged "UI" exists.
 */
using UnityEngine;

public class AchievementsMenuListener : MonoBehaviour
{

		public UILabel percentageSliderLabel;
		public UISlider progressSlider;

		public AudioClip progressIncreaseSound;

		public UISprite[] achievementsStatusArrary;
		public UILabel achievementsLabel;
		public UILabel levelLabel;
		public UILabel totalMatchesPlayed;
		public UILabel totalMatchesWon;
		public UILabel increaseLevel;
		/// <summary>
		/// Win rate from 0 to 100. Start sets it once and Update reads it every frame as the slider
		/// target.
		/// </summary>
		private float winPercentage;
		private bool isSoundEnabled = false;
		public GameObject nextBtn;

		public GameObject menuItemsWidget;

		/// <summary>
		/// Passes menuItemsWidget to MenuManager.setVisibleAnimated in Awake, so this runs before
		/// Start fills the labels.
		/// </summary>
		private void Awake ()
		{
				MenuManager.setVisibleAnimated (menuItemsWidget);
		}

		void Start ()
		{

				// The coin check runs before the count label and icons are filled, so an
				// achievement unlocked here is already counted in the "of 10" text and shows a
				// tick.
				CheckEarnCoinsAchievementStatus ();
				CheckLevelIncreaseMessageStatus ();

				achievementsLabel.text = "" + AchievementManager.getTotalNumberOfAchievementsUnlocked () + " of 10";
				levelLabel.text =  "" + AchievementManager.getPlayerLevel ();
				achievementsStatus ();
		isSoundEnabled=	ControllerScript.isSoundOn();

				// The slider starts empty so that Update can fill it up to the win rate.
				progressSlider.value = 0.00f;
				float matchesWon = ControllerScript.totalNumberOfMatchesWon ();
				float matchesPlayed = ControllerScript.totalNumberOfMatchesPlayed ();
				// Guards against dividing by zero when no match was played. The label is set to
				// "0%" here because Update never moves the slider when the target is 0.
				if (matchesPlayed <= 0) {
						winPercentage = 0.00f;
						totalMatchesWon.text = "0";
						totalMatchesPlayed.text = "0";
						percentageSliderLabel.text = winPercentage + "%";
				} else {
						// Example: 3 won out of 12 played gives 25, so Update fills the slider to
						// 0.25.
						winPercentage = (matchesWon / matchesPlayed) * 100;
						Debug.Log ("winPercentage " + winPercentage);
						totalMatchesWon.text = "" + matchesWon;
						totalMatchesPlayed.text = "" + matchesPlayed;
				}
				
				// When this menu was opened from the main menu, the next button is hidden.
				if (MenuManager.previousState == MenuManager.MenuState.MAIN_MENU) {
						nextBtn.SetActive (false);
				}
		}

		void Update ()
		{
				// Each frame adds 0.005, so a full bar takes 200 frames and the last step can pass
				// the target by up to 0.005. The label shows the truncated whole percent. Example:
				// a target of 0.25 is reached after 50 frames.
				if (progressSlider.value < (winPercentage / 100)) {
						progressSlider.value += 0.005f;
						percentageSliderLabel.text = "" + (int)(progressSlider.value * 100) + "%";
						percentageSliderLabel.text = "" + (int)(progressSlider.value * 100) + "%";
				}
		}

		/// <summary>
		/// Handles only the MAIN_MENU and VERSUS_MENU previous states. For any other state the menu
		/// stays open. previousState is set to ACHIEVEMENT_MENU so that the next menu knows where
		/// it came from.
		/// </summary>
		public void backButtonClicked ()
		{
				if (MenuManager.previousState == MenuManager.MenuState.MAIN_MENU) {
						MenuManager.state = MenuManager.MenuState.MAIN_MENU;
						MenuManager.previousState = MenuManager.MenuState.ACHIEVEMENT_MENU;
						GameObject UI = GameObject.FindGameObjectWithTag ("UI");
						if (UI != null) {
								AdConstants.currentState = AdConstants.States.OnMainMenu;
								GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
						}
						Object.Instantiate (Resources.Load ("Menus/MainMenu"));
						Object.Destroy (transform.root.gameObject);
				} else if (MenuManager.previousState == MenuManager.MenuState.VERSUS_MENU) {
						MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
						MenuManager.previousState = MenuManager.MenuState.ACHIEVEMENT_MENU;
						Object.Instantiate (Resources.Load ("Menus/VersusMenu"));
						Object.Destroy (transform.root.gameObject);
				}
		}

		/// <summary>
		/// Switches the ads to the playing state when a "UI" object exists, sets the HUD state and
		/// loads the gameplay scene. This menu object is not destroyed here.
		/// </summary>
		public void startMatchButtonClicked ()
		{
				GameObject UI = GameObject.FindGameObjectWithTag ("UI");
				if (UI != null) {
						AdConstants.currentState = AdConstants.States.OnPlaying;
						GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
				}
				MenuManager.state = MenuManager.MenuState.HUD_MENU;
				ControllerScript.LoadGamePlayScene ();
		}

		/// <summary>
		/// The dialog's static fields are set before its prefab is created, so they are already in
		/// place when the dialog starts.
		/// </summary>
		public void progressBarHelpButton ()
		{
				AlertDialogManager.descriptionText = "Progress tracker lets you find out your over all progress. * 1 Star rewarded when your win percentage is 30%. ** 2 Stars are rewarded for 50%.  *** 3 Stars for 100%";
				AlertDialogManager.enableCloseButton = false;
				Object.Instantiate (Resources.Load ("SubMenus/AlertDialog"));
		}

		/// <summary>
		/// Maps each of the ten achievements to a fixed icon slot from 0 to 9. The array therefore
		/// needs at least ten entries in this order. Each slot shows "IconTick" when its
		/// achievement is unlocked and "IconCross" otherwise.
		/// </summary>
		private void achievementsStatus ()
		{

				if (AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.UNLOCKKNOCKOUT)) {
						achievementsStatusArrary [0].GetComponent<UISprite> ().spriteName = "IconTick";
			
				} else {
						achievementsStatusArrary [0].GetComponent<UISprite> ().spriteName = "IconCross";
				}
				if (AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.UNLOCKTOURNAMENT)) {
						achievementsStatusArrary [1].GetComponent<UISprite> ().spriteName = "IconTick";
				} else {
						achievementsStatusArrary [1].GetComponent<UISprite> ().spriteName = "IconCross";
				}
				if (AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.DRAWAMATCH)) {
						achievementsStatusArrary [2].GetComponent<UISprite> ().spriteName = "IconTick";
				} else {
						achievementsStatusArrary [2].GetComponent<UISprite> ().spriteName = "IconCross";
				}
				if (AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.MAKE7GOALS)) {
						achievementsStatusArrary [3].GetComponent<UISprite> ().spriteName = "IconTick";
				} else {
						achievementsStatusArrary [3].GetComponent<UISprite> ().spriteName = "IconCross";
				}
				if (AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.MAKE10GOALS)) {
						achievementsStatusArrary [4].GetComponent<UISprite> ().spriteName = "IconTick";
				} else {
						achievementsStatusArrary [4].GetComponent<UISprite> ().spriteName = "IconCross";
				}
				if (AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.WIN10MATCHES)) {
						achievementsStatusArrary [5].GetComponent<UISprite> ().spriteName = "IconTick";
				} else {
						achievementsStatusArrary [5].GetComponent<UISprite> ().spriteName = "IconCross";
				}
				if (AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.WIN5CONTINOUSMATHCES)) {
						achievementsStatusArrary [6].GetComponent<UISprite> ().spriteName = "IconTick";
				} else {
						achievementsStatusArrary [6].GetComponent<UISprite> ().spriteName = "IconCross";
				}
				if (AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.WINKNOCKOUT)) {
						achievementsStatusArrary [7].GetComponent<UISprite> ().spriteName = "IconTick";
				} else {
						achievementsStatusArrary [7].GetComponent<UISprite> ().spriteName = "IconCross";
				}
				if (AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.WINTOURNAMENT)) {
						achievementsStatusArrary [8].GetComponent<UISprite> ().spriteName = "IconTick";
				} else {
						achievementsStatusArrary [8].GetComponent<UISprite> ().spriteName = "IconCross";
				}
				if (AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.EARN1000COINS)) {
						achievementsStatusArrary [9].GetComponent<UISprite> ().spriteName = "IconTick";
				} else {
						achievementsStatusArrary [9].GetComponent<UISprite> ().spriteName = "IconCross";
				}
		}

		/// <summary>
		/// Unlocks the coin achievement once the saved coins reach 1000 and sends an analytics
		/// event. It returns early when the achievement is already unlocked, so the unlock and the
		/// event happen only on the first qualifying visit.
		/// </summary>
		private void CheckEarnCoinsAchievementStatus ()
		{
				if (AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.EARN1000COINS)) {
						return;
				}
				if (GameConstants.getCoins () >= 1000) {
						AchievementManager.UnlockAchievement (AchievementManager.AchievementNames.EARN1000COINS);
			GameAnalyticsManager.SendCustomEvent("Unlock:EarnCoins");
				}
		}

		/// <summary>
		/// The "win more matches" hint is shown only when all ten achievements are unlocked.
		/// Otherwise its label object is deactivated.
		/// </summary>
		private void CheckLevelIncreaseMessageStatus ()
		{
				if (AchievementManager.getTotalNumberOfAchievementsUnlocked () >= 10) {
						increaseLevel.text = "Win " + GameConstants.matchesNeedToUpgradeLevel + " more matches to increase the level";
				} else {
						increaseLevel.gameObject.SetActive (false);
				}
		}
}
