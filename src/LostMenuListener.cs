/*
 * Lost-match menu whose quit action resets the menu state and the tournament's static data, then
 * returns to the main menu scene.
 */
using UnityEngine;

public class LostMenuListener : MonoBehaviour {

    void Start()
    {
      
    }

    void Update()
    {
        
    }

	
    public void QuitTournament()
    {
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
      
        GameConstants.tournamentQuitAndResetStaticVariables();
        Application.LoadLevel("MainMenuScene");
    }

}
