/*
 * Main menu. Start loads the saved team, restores normal time and plays a bounce on the more-games
 * button, and Escape quits the app. Play opens the team select menu when no team is chosen, and
 * the selection menu otherwise. The achievements and stadium buttons open their own menus. Each
 * navigation records MAIN_MENU as previousState, which later menus read to come back here, and
 * destroys this menu's root. Most buttons also send an analytics event.
 */
using UnityEngine;

public class MainMenuListener : MonoBehaviour
{
  public GameObject moreGamesButton;


  private void Start ()
  {
    
    GameConstants.loadMySelectedTeam ();
    // Time scale is set back to 1 so that tweens and menus run at normal speed whatever scale was
    // set before.
    Time.timeScale = 1;
    iTween.ScaleFrom (moreGamesButton, iTween.Hash ("x", 2, "y", 2, "z", 2, "Time", 1, "EaseType", "easeOutBounce"));

  }

  private void Update ()
  {
    // Unity maps the Android back button to Escape, so back on this screen quits the app.
    if (Input.GetKeyDown (KeyCode.Escape)) {
      Application.Quit ();
    }
  }

  /// <summary>
  /// Records that the user rated the app before opening the rating address from GameConstants.
  /// </summary>
  public void RateUsButtonClicked ()
  {
    ControllerScript.userHasRatedApp ();
    Application.OpenURL (GameConstants.ratepopubUrl);
  }

  public void StoreButtonClicked ()
  {
    Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.soccergame");
  }


  public void PlayButtonClicked ()
  {
    GameAnalyticsManager.SendCustomEvent("mainmenu:play");


    // An empty team name means no team has been chosen yet, so the player is sent to team
    // selection first.
    if (GameConstants.mySelectedTeam != string.Empty) {
      MenuManager.state = MenuManager.MenuState.SELECTION_MENU;
      Object.Instantiate (Resources.Load ("Menus/SelectionMenu"));
    } else {
      MenuManager.state = MenuManager.MenuState.TEAM_SELECTION_MENU;
      Object.Instantiate (Resources.Load ("Menus/TeamSelectMenu"));
    }
    // Set after either branch, so the next menu can return to the main menu.
    MenuManager.previousState = MenuManager.MenuState.MAIN_MENU;
    Object.Destroy (transform.root.gameObject);
  }

  public void SettingsButtonClicked ()
  {
    GameAnalyticsManager.SendCustomEvent("mainmenu:settings");
    Object.Instantiate (Resources.Load ("SubMenus/SettingsMenu"));
  }

  public void MoreGamesButtonClicked ()
  {
    GameAnalyticsManager.SendCustomEvent("mainmenu:moregames");
    GameObject UI = GameObject.FindGameObjectWithTag ("UI");
    if (UI != null) {
      AdConstants.currentState = AdConstants.States.OnMoreGames;
      UI.GetComponent<AdController> ().ChangeState ();
    }
  }

  public void FacebookButtonClicked ()
  {
    GameAnalyticsManager.SendCustomEvent("mainmenu:facebookbutton");
  }

  public void LeaderboardButtonClicked ()
  {
    GameAnalyticsManager.SendCustomEvent("mainmenu:leaderboardButton");
  }

  private void OnClick ()
  {

  }

  public void RateUsDialog ()
  {
    GameAnalyticsManager.SendCustomEvent("mainmenu:rateusdialog");

  }

  //menu open functions


  public void openBeachScoccer ()
  {

  }

  #region load achievement menu

  /// <summary>
  /// AchievementsMenuListener sees MAIN_MENU as previousState, hides its next button, and its back
  /// button rebuilds this menu.
  /// </summary>
  public void openPlayersAchievementMenu ()
  {
    GameAnalyticsManager.SendCustomEvent("mainmenu:achievementmenu");
   
    MenuManager.state = MenuManager.MenuState.ACHIEVEMENT_MENU;
    MenuManager.previousState = MenuManager.MenuState.MAIN_MENU;
    Object.Instantiate (Resources.Load ("Menus/PlayerAchievementsMenu"));
    Object.Destroy (transform.root.gameObject);
  }

  #endregion

  #region load stadium section menu

  /// <summary>
  /// Opens stadium selection with MAIN_MENU recorded as the menu to return to.
  /// </summary>
  public void openStadiumSelectionMenu ()
  {
    GameAnalyticsManager.SendCustomEvent("mainmenu:stadiummenu");
    

    MenuManager.state = MenuManager.MenuState.STADIUM_SELECTION_MENU;
    MenuManager.previousState = MenuManager.MenuState.MAIN_MENU;
    Object.Instantiate (Resources.Load ("Menus/StadiumSelectMenu"));
    Object.Destroy (transform.root.gameObject);
  }

  #endregion

}
