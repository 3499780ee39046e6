/*
 * Fills the header bar from saved state: the flag of the chosen team, the coin count, the player
 * level and the achievement count out of 10. The flag is hidden when no team is chosen (empty
 * string). The more-games button switches the ad controller's state only if an object tagged "UI"
 * exists.
 */
using UnityEngine;

public class HeaderBarListener : MonoBehaviour
{
		public UISprite teamFlag;
		public UILabel coinsLabel;
		public UILabel levelLabel;
		public UILabel achievementsLabel;

		private void Awake ()
		{
		}

		void Start ()
		{
				

				if (GameConstants.mySelectedTeam == string.Empty) {
						teamFlag.gameObject.SetActive (false);
				} else {
						teamFlag.GetComponent<UISprite> ().spriteName = GameConstants.mySelectedTeam;
				}
	
				coinsLabel.text = GameConstants.getCoins ().ToString ();
	

				levelLabel.text = AchievementManager.getPlayerLevel ().ToString ();
				achievementsLabel.text = "" + AchievementManager.getTotalNumberOfAchievementsUnlocked () + " of 10";
		}

		public void MoreGamesButtonClicked ()
		{
				GameObject UI = GameObject.FindGameObjectWithTag ("UI");
				if (UI != null) {
						AdConstants.currentState = AdConstants.States.OnMoreGames;
						UI.GetComponent<AdController> ().ChangeState ();
				}
		}
}
