using UnityEngine;
using System.Collections.Generic;

public class LevelSelectionManager : MonoBehaviour
{
	public static LevelSelectionManager instance;

	public int selectedMapNumber = 1;

	// the country chosen on the map is the match's opponent
	public string selectedOponentCountry {
		get { return ControllerScript.team2; }
		set { ControllerScript.team2 = value; }
	}

	void Awake ()
	{
		instance = this;
	}

	// the six continents of the map share the teams in turn
	public string[] teamsForContinent (int continentNumber)
	{
		string[] allTeams = ControllerScript.getArrayOfTeams ();
		List<string> teams = new List<string> ();
		for (int i = continentNumber - 1; i < allTeams.Length; i += 6) {
			teams.Add (allTeams [i]);
		}
		teams.Remove (GameConstants.mySelectedTeam);
		return teams.ToArray ();
	}
}
