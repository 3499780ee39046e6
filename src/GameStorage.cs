/*
 * Saves the tournament team list to playerInfo.dat under Application.persistentDataPath with
 * BinaryFormatter, and reads it back into GameConstants.tournamentPlayingTeams.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
//deserialization saved data
public class GameStorage:MonoBehaviour{
	public static GameStorage storage;

	public float health;
	public float experience;

	public void Awake () {
	}
	public static void Save(ArrayList tournamentTeams){
	
		BinaryFormatter formatter = new BinaryFormatter();
		// File.Create truncates any existing file, so each save replaces the last one. The loop
		// below only logs names from GameConstants.tournamentPlayingTeams; the data written is the
		// tournamentTeams argument.
		FileStream file = File.Create(Application.persistentDataPath + "/playerInfo.dat");
		for (int i = 0; i < GameConstants.tournamentPlayingTeams.Count; i++) {
			tournamentTeam trn=((tournamentTeam)GameConstants.tournamentPlayingTeams[i]);
			Debug.Log("save function . "+trn.name);

		}
		formatter.Serialize(file, tournamentTeams);
		Debug.Log ("seralize done ");
		file.Close();
		Debug.Log ("file closed ");

	}
	public static void Load(){
		if(File.Exists(Application.persistentDataPath + "/playerInfo.dat")){
			BinaryFormatter formatter = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.dat",FileMode.Open);
			try {
				// Replaces the current list outright. Each element must be a tournamentTeam or the
				// cast in the log loop throws, and the finally block still closes the file in that
				// case.
				GameConstants.tournamentPlayingTeams=(ArrayList) formatter.Deserialize(file);
				for (int i = 0; i < GameConstants.tournamentPlayingTeams.Count; i++) {
					tournamentTeam trn=((tournamentTeam)GameConstants.tournamentPlayingTeams[i]);
					Debug.Log("load function . "+trn.name);
					
				}
			} finally {
				file.Close();
			}
			  Debug.Log(" playings team values dsaved file closed ");

		}
	
	}
}
