/*
 * Configures one element of the match summary screen, picking its behaviour by the GameObject's
 * name. Awake chooses team logos and keeps or removes the won/lost and draw captions from
 * ControllerScript's result fields. Start hides the tournament subtitle and freezes time when the
 * lost logo exists. Clicking the object named MainMenuButton loads the main menu scene.
 */
using UnityEngine;

public class MatchSummaryMenuListener : MonoBehaviour
{

    /// <summary>
    /// Runs in Awake so logos and captions are settled before the screen's first frame.
    /// </summary>
    void Awake()
    {
        if (gameObject.name == "WonLogo")
        {
            // Winner logo: your team if it won, otherwise team2.
            if (ControllerScript.winningTeam == GameConstants.mySelectedTeam)
            {
                gameObject.GetComponent<UISprite>().spriteName = GameConstants.mySelectedTeam;
            }
            else
            {
                gameObject.GetComponent<UISprite>().spriteName = ControllerScript.team2;
            }

            // Checked after the winner test so a draw overrides it; a draw shows your team here
            // and team2 on the lost logo.
            if (ControllerScript.matchDraw)
            {
                gameObject.GetComponent<UISprite>().spriteName = GameConstants.mySelectedTeam;
            }
        }
        else if (gameObject.name == "LostLogo")
        {
            if (ControllerScript.winningTeam == GameConstants.mySelectedTeam)
            {
                gameObject.GetComponent<UISprite>().spriteName = ControllerScript.team2;
            }
            else
            {
                gameObject.GetComponent<UISprite>().spriteName = GameConstants.mySelectedTeam;
            }

            if (ControllerScript.matchDraw)
            {
                gameObject.GetComponent<UISprite>().spriteName = ControllerScript.team2;
            }
        }
        else if (gameObject.name == "WonOrLost")
        {
            // Won/lost caption and draw caption exclude each other: exactly one survives,
            // depending on matchDraw.
            if (ControllerScript.matchDraw)
            {
                Destroy(gameObject);
            }
        }
        else if (gameObject.name == "MatchDraw")
        {
            if(!ControllerScript.matchDraw) {
                Destroy(gameObject);
            }

        }

    }

    void Start()
    {

        if (gameObject.name == "TournamentSubTitle")
        {
            if (TorunametManagerScript.instance)
            {
                Debug.Log("Exists");
            }
            else
            {
                Debug.Log("Instance is null");
            }

            gameObject.GetComponent<UISprite>().alpha = 0;
        }

        // Freezing time is tied to the lost logo, so it happens only on screens that contain that
        // object.
        if (gameObject.name == "LostLogo")
        {
            Time.timeScale = 0.0f;
        }
       
    }

    void Update()
    {

    }

    void OnClick()
    {
        if (gameObject.name.Equals("MainMenuButton"))
        {
            Application.LoadLevel("MainMenuScene");
        }

    }

}
