/*
 * Quick match end screen. A win, decided by comparing winningTeam with the player's team, adds the
 * quick-match coins and sets the counting label's target. A loss awards nothing and saves no
 * state. Both cases show the team names, flags and score from InGameState_Script on the main
 * camera.
 */
using UnityEngine;

public class MatchEndMenuManager : MonoBehaviour
{
		public UILabel goalsLabel;
		public UILabel team1Label;
		public UILabel team2Label;
		public UILabel coinsEarn;
		public UISprite team1Sprite;
		public UISprite team2Sprite;
		bool isPlayerWonMatch = false;
		
		void Start ()
		{

				
				
				if (ControllerScript.winningTeam.Equals (GameConstants.mySelectedTeam)) {
						isPlayerWonMatch = true;
				}
				if (isPlayerWonMatch) {
						coinsEarn.text = GameConstants.CoinsEarnQuickMatchWin.ToString ();
						coinsEarn.gameObject.GetComponent<NGUICountingLabelScript> ().endingValue = GameConstants.CoinsEarnQuickMatchWin;
						GameConstants.updateCoins (GameConstants.getCoins () + GameConstants.CoinsEarnQuickMatchWin);
				}
				team1Label.text = GameConstants.mySelectedTeam;
				team2Label.text = ControllerScript.team2;
				team1Sprite.spriteName = GameConstants.mySelectedTeam;
				team2Sprite.spriteName = ControllerScript.team2;
				goalsLabel.text = Camera.main.GetComponent<InGameState_Script> ().score_local + " - " + Camera.main.GetComponent<InGameState_Script> ().score_visiting;
				dispayStoreItemDialog ();
		
		}


		/// <summary>
		/// Time scale is restored to 1 before the gameplay scene reloads, so the new match runs at
		/// normal speed.
		/// </summary>
		public void restartButtonClicked ()
		{
				Time.timeScale = 1;
				ControllerScript.LoadGamePlayScene ();
		}

		public void tellFriendButtonClicked ()
		{
		}

		/// <summary>
		/// Restores normal time and goes back to the main menu scene without changing
		/// MenuManager.state.
		/// </summary>
		public void QuitMatchButtonClicked ()
		{
				Time.timeScale = 1;
				Application.LoadLevel ("MainMenuScene");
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


}
