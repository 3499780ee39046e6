/*
 * Single-instance scene component reacting to __EZR_ replay callbacks by switching between live
 * and replay views. Preparing a replay shows the skip button and resets team positions; playback
 * hides the joystick; when live play resumes or there is nothing to replay, both team cameras are
 * turned off and the score HUD and joystick return. hideHUD and showHUD toggle the score display
 * and joystick together.
 */
using UnityEngine;

public class ReplayCameraManagerScript : MonoBehaviour {

	public GameObject cameraTeam1;
	public GameObject cameraTeam2;
	public GameObject scoreHUD;
	public GameObject skipButtonHUD;

	public GameObject joyStick;

	public GameObject btnSkip;

	private static ReplayCameraManagerScript mInstance = null;

	void Start () 
	{
	}

	public static ReplayCameraManagerScript instance {
		
		get {
			return mInstance;
		}
	}

	public void Awake(){
		// The first instance to wake is kept; any later one destroys its own GameObject, so
		// instance always points at the first.
		if (mInstance == null) {
			mInstance = this;
		}
		else {
			Destroy (gameObject);
		}
	}

	public void __EZR_live_ready()
	{   
        // A zero-delay Invoke defers the switch to a later update instead of doing it inside the
        // callback.
        Invoke("disableReplayCameras", 0f);
	}

	public void __EZR_replay_prepare()
	{   
		skipButtonHUD.SetActive(true);
		// Passes true to the main camera's InGameState_Script before the replay starts.
		Camera.main.GetComponent<InGameState_Script>().setTeamsInitialPosition(true);
	}

	public void __EZR_replay_nothing_to_play()
	{
		Debug.Log ("__EZR_replay_nothing_to_play");
        disableReplayCameras();
	}
	public void __EZR_play()
	{
        joyStick.SetActive(false);
		Debug.Log ("__EZR_play");
	}

	/// <summary>
	/// Restores the live view: joystick and score visible, skip button hidden, both replay cameras
	/// off.
	/// </summary>
	void disableReplayCameras()
	{
        joyStick.SetActive(true);
        scoreHUD.SetActive(true);
        skipButtonHUD.SetActive(false);
        Debug.Log("skipButtonHUD.SetActive (false)");
        cameraTeam1.SetActive(false);
        cameraTeam2.SetActive(false);
	}

	public void hideHUD()
	{
		scoreHUD.SetActive (false);
        joyStick.SetActive(false);
	}


	public void showHUD()
	{
		scoreHUD.SetActive (true);
        joyStick.SetActive(true);
	}

	public void setReplaySkipButtonVisibilty(bool visible)
	{
	}
	
}
