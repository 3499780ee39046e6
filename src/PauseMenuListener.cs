/*
 * Pause menu shown during a match. Start hides the on-screen joystick, sets Time.timeScale to 0
 * and shows the sound toggle matching the current setting. Resume, Restart and End Match each set
 * time back to 1 before leaving; End Match logs an analytics event, then picks its exit by
 * GameModeManager.mode: quick match and training go straight to the main menu, knockout and
 * tournament save their progress first. OnDestroy detaches the alert dialog handlers from
 * AlertDialogManager's events.
 */
using UnityEngine;

public class PauseMenuListener : MonoBehaviour
{

    public  GameObject musicStatus;

    /// <summary>
    /// Kept from Start because FindGameObjectWithTag only finds active objects, so the joystick
    /// could not be looked up again once hidden.
    /// </summary>
    private GameObject mobileJoystick;
    void Start()
    {
        mobileJoystick = GameObject.FindGameObjectWithTag("MobileJoystick");
        mobileJoystick.SetActive(false);
        // Gameplay stops while the menu is open; every exit path sets the scale back to 1.
        Time.timeScale = 0.0f;
        if (ControllerScript.isSoundOn())
        {
            // The sprite name doubles as the toggle's state, which MusicStatus reads back.
            musicStatus.gameObject.GetComponent<UISprite>().spriteName = "BtnOn";
        }
        else
        {
            musicStatus.gameObject.GetComponent<UISprite>().spriteName = "BtnOff";
        }
    }


    public void ResumeButtonClicked()
    {
        Time.timeScale = 1.0f;
        // Destroy takes effect at the end of the frame, so the joystick line below still runs.
        Destroy(transform.root.gameObject);
        mobileJoystick.SetActive(true);

    }

    public void MusicStatus()
    {
        // The current sprite, not ControllerScript, decides the direction of the toggle; sprite
        // and setting are flipped together so they stay in step.
        if (musicStatus.gameObject.GetComponent<UISprite>().spriteName == "BtnOn")
        {
            musicStatus.gameObject.GetComponent<UISprite>().spriteName = "BtnOff";
            ControllerScript.toggleSoundOnOff(false);

        }
        else
        {

            musicStatus.gameObject.GetComponent<UISprite>().spriteName = "BtnOn";
            ControllerScript.toggleSoundOnOff(true);
        }
    }

    public void EndMatchButtonClicked()
    {
        if (GameAnalyticsManager.isUserPlayingFirstTime()) {
            GameAnalyticsManager.SendCustomEvent("ManuallyEndMatch:firstTime");
        } else {
              GameAnalyticsManager.SendCustomEvent("ManuallyEndMatch:others");
        }

        // A mode that matches none of the four branches leaves the menu open and time frozen.
        if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH)
        {
            Time.timeScale = 1.0f;
            mobileJoystick.SetActive(true);
            MenuManager.state = MenuManager.MenuState.MAIN_MENU;
            Application.LoadLevel("MainMenuScene");
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.KNOCKOUT)
        {
            AlertDialogConfirmButtonClicked();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.TOURNAMENT)
        {
            // Reuses the handler that saves tournament progress rather than the one that resets
            // it.
            AlertDialogtournamentConfirmButtonClicked();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.TRAINING)
        {
            Time.timeScale = 1.0f;
            mobileJoystick.SetActive(true);
            MenuManager.state = MenuManager.MenuState.MAIN_MENU;
            Application.LoadLevel("MainMenuScene");

        }
        
    }

    public void RestartButtonClicked()
    {
        // Time is restored before reloading, so the reloaded gameplay scene does not start paused.
        Time.timeScale = 1.0f;
        mobileJoystick.SetActive(true);
        ControllerScript.LoadGamePlayScene();
    }

    void AlertDialogConfirmButtonClicked()
    {

        Debug.Log("onclick Event recieved in button listener");
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        // Knockout progress is saved, not reset, before leaving for the main menu.
        GameConstants.SaveKnockoutStaticVariablesValue();

        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        Application.LoadLevel("MainMenuScene");
    }

    void AlertDialogCancelButtonClicked()
    {
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        // Unlike the confirm handler, this one discards knockout progress.
        GameConstants.KnockoutQuitAndResetStaticVariables();
        Application.LoadLevel("MainMenuScene");
    }

    void AlertDialogtournamentConfirmButtonClicked()
    {

        Debug.Log("onclick Event recieved in button listener");
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        GameConstants.SavetournamentStaticVariablesValue();
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        Application.LoadLevel("MainMenuScene");
    }

    void AlertDialogtournamentCancelButtonClicked()
    {
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        // Discards tournament progress, the counterpart of the save in the tournament confirm
        // handler.
        GameConstants.tournamentQuitAndResetStaticVariables();
        Application.LoadLevel("MainMenuScene");
    }

    void OnDestroy()
    {
        Debug.Log("Removed From Listener");
        // Removing a handler that is not attached to an event leaves it unchanged, so all four
        // removals are harmless whatever was subscribed.
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
        AlertDialogManager.AlertDialogCancelButtonClicked -= AlertDialogCancelButtonClicked;

        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogtournamentConfirmButtonClicked;
        AlertDialogManager.AlertDialogCancelButtonClicked -= AlertDialogtournamentCancelButtonClicked;
    }
}
