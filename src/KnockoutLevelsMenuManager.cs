/*
 * Shows progress through the knockout bracket. Start loads the saved knockout statics and draws
 * random opponents when no tournament is under way. It then titles the current match, gives each
 * flag its team sprite, removes the first child of every flag up to the current match and places a
 * looping arrow over the current opponent. Next stores that opponent as team2 and opens stadium
 * selection. Back returns to the selection menu.
 */
using UnityEngine;

public class KnockoutLevelsMenuManager : MainMenuListener
{
	public GameObject arrowPointingCurrentMatch;
	public UILabel matchTitleLabel;
	public UISprite[] arrayOfFlags;

	//load all the menu items having animations at the start menthod due to some flickring issue
	public GameObject menuItemsWidget;

	private void Awake ()
	{
	}

	void Start ()
	{
			
		GameConstants.LoadKnockoutStaticVariablesValue ();
			
		// Match 0 with an empty team list means a fresh tournament. A saved tournament keeps the
		// teams it already drew.
		if (GameConstants.knockoutMatchNumber == 0 && GameConstants.knockoutPlayingTeams.Count <= 0) {
			Debug.Log ("first match : match number " + GameConstants.knockoutMatchNumber + "  playing teams " + GameConstants.knockoutPlayingTeams.Count);
			GameModeManager.KnockoutRandomTeamSelection ();
		}

		matchTitleLabel.text = GameModeManager.KnockoutMatchTitle (GameConstants.knockoutMatchNumber);
		iTween.ScaleFrom (matchTitleLabel.gameObject, iTween.Hash ("x", 2, "y", 2, "isLocal", true, "Time", 0.7f, "EaseType", "easeOutBounce"));
			
		// arrayOfFlags and knockoutPlayingTeams must each hold at least knockoutTotalMatches
		// entries. Example: at match 1, flags 0 and 1 lose their first child and the later flags
		// keep theirs.
		for (int i = 0; i < GameConstants.knockoutTotalMatches; i++) {
			arrayOfFlags [i].spriteName = GameConstants.knockoutPlayingTeams [i].ToString ();
			if (i <= GameConstants.knockoutMatchNumber) {
				Destroy (arrayOfFlags [i].gameObject.transform.GetChild (0).gameObject);
			} 
		}
			
		// Only x is taken from the current flag, so the arrow keeps its own height and depth.
		arrowPointingCurrentMatch.transform.position = new Vector3 (arrayOfFlags [GameConstants.knockoutMatchNumber].gameObject.transform.position.x, arrowPointingCurrentMatch.transform.position.y, arrowPointingCurrentMatch.transform.position.z);
		iTween.MoveFrom (arrowPointingCurrentMatch.gameObject, iTween.Hash ("y", 117, "loopType", "loop", "isLocal", true, "Time", 0.6f));
			
		MenuManager.setVisibleAnimated (menuItemsWidget);
	}

	public void nextButtonClicked ()
	{
		// knockoutMatchNumber is the index of the current opponent in knockoutPlayingTeams.
		ControllerScript.team2 = GameConstants.knockoutPlayingTeams [GameConstants.knockoutMatchNumber].ToString ();
		MenuManager.state = MenuManager.MenuState.STADIUM_SELECTION_MENU;
		Object.Instantiate (Resources.Load ("Menus/StadiumSelectMenu"));
		Object.Destroy (transform.root.gameObject);
	}

	public void backButtonClicked ()
	{
		MenuManager.state = MenuManager.MenuState.SELECTION_MENU;
		Object.Instantiate (Resources.Load ("Menus/SelectionMenu"));
		Object.Destroy (transform.root.gameObject);
	}
}
