/*
 * Logs named events to the Unity console and answers two first-time questions: one from
 * ControllerScript's match count, one from a PlayerPrefs flag that userCompleteingMatchFirstTime
 * sets and saves.
 */
using UnityEngine;

// No analytics service is here: an event is only logged.
public class GameAnalyticsManager
{
	public static void SendCustomEvent (string eventName)
	{
		Debug.Log ("analytics: " + eventName);
	}

	public static bool isUserPlayingFirstTime ()
	{
		// True for counts 0 and 1; it turns false once a second match is counted.
		return ControllerScript.totalNumberOfMatchesPlayed () <= 1;
	}

	public static bool isUserCompleteingMatchFirstTime ()
	{
		return PlayerPrefs.GetInt ("FirstMatchCompleted", 0) == 0;
	}

	public static void userCompleteingMatchFirstTime ()
	{
		PlayerPrefs.SetInt ("FirstMatchCompleted", 1);
		PlayerPrefs.Save ();
	}
}
