/*
 * Steps the player's team or the opponent's team through the team list, wrapping around at both
 * ends.
 */
using UnityEngine;

public class TeamSelectionManager : MonoBehaviour
{
	public static TeamSelectionManager instance;

	void Awake ()
	{
		instance = this;
	}

	public void selectNextTeam (int team)
	{
		stepTeam (team, 1);
	}

	public void selectPreviousTeam (int team)
	{
		stepTeam (team, -1);
	}

	// team 1 is the player's, team 2 the opponent
	private void stepTeam (int team, int step)
	{
		string[] teams = ControllerScript.getArrayOfTeams ();
		string current = team == 1 ? GameConstants.mySelectedTeam : ControllerScript.team2;
		// Adding the length keeps the index non-negative. With 4 teams, index 0 and step -1 give
		// (0 - 1 + 4) % 4 = 3, the last team.
		string next = teams [(System.Array.IndexOf (teams, current) + step + teams.Length) % teams.Length];
		if (team == 1) {
			GameConstants.mySelectedTeam = next;
		} else {
			ControllerScript.team2 = next;
		}
	}
}
