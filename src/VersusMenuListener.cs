/*
 * Sets the knockout opponent as the versus menu appears, and on next opens the map menu or the
 * achievements menu.
 */
using UnityEngine;

public class VersusMenuListener : MonoBehaviour
{
	// before the team labels read it: the knockout's opponent of this round
	void Awake ()
	{
		if (GameModeManager.mode == GameModeManager.GameMode.KNOCKOUT) {
			ControllerScript.team2 = GameConstants.knockoutPlayingTeams [GameConstants.knockoutMatchNumber].ToString ();
		}
	}

	public void nextButtonClicked ()
	{
		if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH) {
			Instantiate (Resources.Load ("Menus/MapSelectionMenu"));
		} else {
			MenuManager.state = MenuManager.MenuState.ACHIEVEMENT_MENU;
			MenuManager.previousState = MenuManager.MenuState.VERSUS_MENU;
			Instantiate (Resources.Load ("Menus/PlayerAchievementsMenu"));
		}
		// The whole menu is destroyed from its root object, after the next menu has been made.
		Destroy (transform.root.gameObject);
	}
}
