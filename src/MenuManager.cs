using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public enum MenuState
	{
		MAIN_MENU,
		SELECTION_MENU,
		TEAM_SELECTION_MENU,
		ACHIEVEMENT_MENU,
		STADIUM_SELECTION_MENU,
		KNOCKOUT_MENU,
		TOURNAMENT_MENU,
		STORE_MENU,
		SETTING_MENU,
		VERSUS_MENU,
		HUD_MENU
	};

	public static MenuState state = MenuState.MAIN_MENU;
	public static MenuState previousState = MenuState.MAIN_MENU;

	void Awake ()
	{
		// a fresh install has never saved the stadiums' locks
		if (PlayerPrefs.GetInt ("stadium2", -1) == -1) {
			ControllerScript.lockStadiums ();
		}

		// the next knockout match comes back to the versus menu, all else to the main menu
		if (state == MenuState.VERSUS_MENU) {
			Instantiate (Resources.Load ("Menus/VersusMenu"));
		} else {
			state = MenuState.MAIN_MENU;
			Instantiate (Resources.Load ("Menus/MainMenu"));
		}
	}

	public static void setVisibleAnimated (GameObject widget)
	{
		iTween.ScaleFrom (widget, iTween.Hash ("x", 0, "y", 0, "z", 0, "Time", 0.5f, "ignoretimescale", true));
	}
}
