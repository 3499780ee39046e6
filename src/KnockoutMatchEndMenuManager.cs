/*
 * Knockout end-of-match screen. The result is decided by comparing ControllerScript.winningTeam
 * with the player's team. On a loss, the next and restart buttons are removed, a toast is shown
 * and the loss coins are added. On a win, the win coins are added and stars are shown from the
 * goal difference, capped at 3. Winning the final match resets the knockout, unlocks its
 * achievement once and opens the victory menu. Winning any other match advances and saves the
 * match number. Both cases then show the teams and the score. Quitting resets progress only after
 * a loss.
 */
using UnityEngine;

public class KnockoutMatchEndMenuManager : MonoBehaviour
{
		public UILabel goalsLabel;
		public UILabel team1Label;
		public UILabel team2Label;
		public UILabel coinsEarn;
		public UISprite team1Sprite;
		public UISprite team2Sprite;
		public GameObject nextMatchButton;
		public GameObject restartMatchButton;
		public UISprite starsSprite;
		public UILabel matchSummaryText;
		public UILabel menuTitleLabel;
		/// <summary>
		/// Set once in Start and read later by QuitTournament.
		/// </summary>
		bool isPlayerWonMatch = false;
		
		void Start ()
		{
				
				
				if (ControllerScript.winningTeam.Equals (GameConstants.mySelectedTeam)) {
						isPlayerWonMatch = true;
				}

				if (!isPlayerWonMatch) {
						Destroy (nextMatchButton);
						Destroy (restartMatchButton);
						ToastDialogManager.message = "Oops.. Knocked Out.";
						Object.Instantiate (Resources.Load ("SubMenus/Toast"));
			
						coinsEarn.text = GameConstants.coinsEarnKnockoutLose.ToString ();
						// The counting label ends on the amount awarded, and the coins are saved
						// as the current total plus that amount.
						coinsEarn.gameObject.GetComponent<NGUICountingLabelScript> ().endingValue = GameConstants.coinsEarnKnockoutLose;
						GameConstants.updateCoins (GameConstants.getCoins () + GameConstants.coinsEarnKnockoutLose);
				} else {
						iTween.MoveFrom (nextMatchButton.gameObject.transform.GetChild (0).gameObject, iTween.Hash ("y", 73, "loopType", "loop", "isLocal", true, "Time", 1.0f));
				}

				menuTitleLabel.text = GameModeManager.KnockoutMatchTitle (GameConstants.knockoutMatchNumber);

				if (isPlayerWonMatch) {
						// The difference is the local score minus the visiting score, read from
						// InGameState_Script on the main camera.
						int scoreDiff = Camera.main.GetComponent<InGameState_Script> ().score_local - Camera.main.GetComponent<InGameState_Script> ().score_visiting;
						matchSummaryText.text = "Yayy!!!... You won the Match by " + scoreDiff + " Goals";
						coinsEarn.text = GameConstants.coinsEarnKnockoutWin.ToString ();
						coinsEarn.gameObject.GetComponent<NGUICountingLabelScript> ().endingValue = GameConstants.coinsEarnKnockoutWin;
						GameConstants.updateCoins (GameConstants.getCoins () + GameConstants.coinsEarnKnockoutWin);
						// Example: 5 - 1 gives 4, capped to 3, so the sprite is "3_star". A 2 - 1
						// win gives "1_star".
						if (scoreDiff > 3)
								scoreDiff = 3;
						starsSprite.spriteName = scoreDiff + "_star";
						iTween.ScaleFrom (starsSprite.gameObject, iTween.Hash ("x", 3, "y", 3, "isLocal", true, "Time", 1f, "EaseType", "easeOutBounce"));

						// The last match has index knockoutTotalMatches - 1. With 4 matches,
						// winning match 3 ends the knockout.
						if (GameConstants.knockoutMatchNumber == GameConstants.knockoutTotalMatches - 1) {
								Destroy (nextMatchButton);
								Destroy (restartMatchButton);
								matchSummaryText.text = "Yayy!!!... You won the knockout :)";

				GameAnalyticsManager.SendCustomEvent("knockoutWin");
								GameConstants.KnockoutQuitAndResetStaticVariables ();
								// The dialog is created before the unlock, so it appears only the
								// first time this achievement is earned.
								if (!AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.WINKNOCKOUT)) {
										Instantiate (Resources.Load ("SubMenus/AchievementDialog"));
										AchievementManager.UnlockAchievement (AchievementManager.AchievementNames.WINKNOCKOUT);
								}

								Instantiate (Resources.Load ("Menus/VictoryMenu"));

						} else {
								// The match number is advanced and saved here, before the player
								// picks anything. The levels menu therefore opens on the next
								// match, and a quit after a win keeps that progress.
								GameConstants.knockoutMatchNumber++;
								GameConstants.SaveKnockoutStaticVariablesValue ();
						}
			
				}
		
		Debug.Log (GameConstants.knockoutMatchNumber + " " + GameConstants.knockoutTotalMatches);

				team1Label.text = GameConstants.mySelectedTeam;
				team2Label.text = ControllerScript.team2;
				
				team1Sprite.spriteName = GameConstants.mySelectedTeam;
				team2Sprite.spriteName = ControllerScript.team2;
				// Reads the score from InGameState_Script on the main camera, which must still
				// exist when this menu starts, shown for example as "2 - 1".
				goalsLabel.text = Camera.main.GetComponent<InGameState_Script> ().score_local + " - " + Camera.main.GetComponent<InGameState_Script> ().score_visiting;
		
				dispayStoreItemDialog ();
		
		}


		public void restartButtonClicked ()
		{
				Time.timeScale = 1;
		}

		/// <summary>
		/// Restores normal time and loads the main menu scene with VERSUS_MENU as the state to
		/// open.
		/// </summary>
		public void nextMatchButtonClicked ()
		{
				
				Time.timeScale = 1;
				MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
				Application.LoadLevel ("MainMenuScene");
		}

		public void tellFriendButtonClicked ()
		{
		}

		public void QuitMatchButtonClicked ()
		{
				Time.timeScale = 1;
				QuitTournament ();
		}
	
		private void dispayStoreItemDialog ()
		{
				if (ControllerScript.winningTeam.Equals (GameConstants.mySelectedTeam)) {
						return;
				}
				if (ControllerScript.totalNumberOfMatchesPlayed () % 2 == 0) {
						if (StoreItemsManagerScript.isUnlimitedEnergyUnlocked ())
								return;
						if (StoreItemsManagerScript.isPerfectSnatchUnlocked ())
								return;
						
				} else {
						if (StoreItemsManagerScript.isPerfectSnatchUnlocked () == true)
								return;
						if (StoreItemsManagerScript.isUnlimitedEnergyUnlocked () == true)
								return;
				}
		
		}

		/// <summary>
		/// Only a loss resets the knockout. After a win, Start has already saved the advanced match
		/// number, so a later visit resumes from it.
		/// </summary>
		private void QuitTournament ()
		{
				MenuManager.state = MenuManager.MenuState.MAIN_MENU;
				if (!isPlayerWonMatch) {
						GameConstants.KnockoutQuitAndResetStaticVariables ();
				}
				Application.LoadLevel ("MainMenuScene");
		}

		/// <summary>
		/// Confirm keeps the knockout by saving its statics before returning to the main menu.
		/// Cancel below resets them instead.
		/// </summary>
		private void AlertDialogConfirmButtonClicked ()
		{
				Debug.Log ("onclick Event recieved in button listener");
				MenuManager.state = MenuManager.MenuState.MAIN_MENU;
				GameConstants.SaveKnockoutStaticVariablesValue ();
				Application.LoadLevel ("MainMenuScene");
		}
	
		private void AlertDialogCancelButtonClicked ()
		{
				MenuManager.state = MenuManager.MenuState.MAIN_MENU;
				GameConstants.KnockoutQuitAndResetStaticVariables ();
				Application.LoadLevel ("MainMenuScene");
		}

		private void AlertDialogDeductCoinsConfirmButonClicked ()
		{

		}

		private void AlertDialogDeductCoinsCancelButtonClicked ()
		{
	
		}

		/// <summary>
		/// Removing the handler stops the static dialog event from calling into this destroyed
		/// component.
		/// </summary>
		void OnDestroy ()
		{
				Debug.Log ("Removed From Listener");
				//unsubscribes the event
				AlertDialogManager.AlertDialogConfirmButtonClicked -= new AlertDialogManager.OnClickEvent (AlertDialogConfirmButtonClicked);
		}
}
