/*
 * Sets a team name label on start, choosing the selected team or the second team by the object's
 * name.
 */
using UnityEngine;

public class HudScript : MonoBehaviour {
	
	void Start ()
	{
		if (gameObject.name == "Team1Name")
		{
			gameObject.GetComponent<UILabel>().text = GameConstants.mySelectedTeam;
		}
		else if (gameObject.name == "Team2Name")
		{
			gameObject.GetComponent<UILabel>().text = ControllerScript.team2;
		}
	}
	
	void OnClick()
	{
	}
}
