/*
 * Loads the saved tournament, starts a new one when none is saved, and sets the first opponent.
 */
using UnityEngine;

public class TorunametManagerScript : MonoBehaviour
{
	public static TorunametManagerScript instance;

	public int numberOfTeams = 4;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		GameStorage.Load ();
		if (GameConstants.tournamentPlayingTeams.Count == 0) {
			newTournament ();
		}
		// Index 1 is the first team after the player's, because newTournament adds the player's
		// team first. The list needs at least two teams.
		ControllerScript.team2 = ((tournamentTeam)GameConstants.tournamentPlayingTeams [1]).name;
	}

	// the player's team and the first others
	private void newTournament ()
	{
		addTeam (GameConstants.mySelectedTeam);
		foreach (string team in ControllerScript.getArrayOfTeams ()) {
			// The count includes the player's team, so with numberOfTeams 4, three others are
			// added in list order.
			if (GameConstants.tournamentPlayingTeams.Count < numberOfTeams && team != GameConstants.mySelectedTeam) {
				addTeam (team);
			}
		}
		GameConstants.SavetournamentStaticVariablesValue ();
	}

	private void addTeam (string teamName)
	{
		tournamentTeam team = new tournamentTeam ();
		team.name = teamName;
		GameConstants.tournamentPlayingTeams.Add (team);
	}
}
