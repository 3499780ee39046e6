/*
 * Holds just a team's name, in a class marked for serialization.
 */
using UnityEngine;

[System.Serializable]
public class tournamentTeam
{
	public string name;
}
