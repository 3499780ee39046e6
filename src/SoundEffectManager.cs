/*
 * Single-instance source of match audio. The first instance claims instance and later ones destroy
 * themselves. Start begins the crowd and background players; one-shot effects play through this
 * object's own AudioSource. Every play method first checks ControllerScript.isSoundOn, while
 * stopCrowdSound does not, so it stops both players whatever the setting.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour {

	public AudioClip[] goalSoundClip;
	public AudioClip whistleSoundClip;
	public AudioSource InMatchBGMPlayer;
	public AudioSource InMatchCrowdSoundPlayer;
	public AudioClip playerKickSound;
	public AudioClip playerPassSound;
	public AudioClip playerTackleSound;

	private static SoundEffectManager mInstance = null;

	public static SoundEffectManager instance {
		
		get {
			return mInstance;
		}
	}

	public void Awake(){
		// Keeps the first instance; a duplicate destroys its whole GameObject, not just this
		// component.
		if (mInstance == null) {
			mInstance = this;
		}
		else {
			Debug.Log ("DESTROY");
			Destroy (gameObject);
		}
	}

	void Start () {
		// Crowd and background music start only when sound is on at scene start; turning sound on
		// later does not start them here.
		playCrowdSound ();
	}

	public void playCrowdSound()
	{
		if (ControllerScript.isSoundOn ()) {
			Debug.Log ("PLAY CROWD SOUND");
			InMatchCrowdSoundPlayer.GetComponent<AudioSource>().Play ();
			InMatchBGMPlayer.GetComponent<AudioSource>().Play ();
		}
	}

	public void stopCrowdSound()
	{
		InMatchCrowdSoundPlayer.GetComponent<AudioSource>().Stop ();
		InMatchBGMPlayer.GetComponent<AudioSource>().Stop ();
	}

	public void playGoalSound()
	{
		if (ControllerScript.isSoundOn ()) {
			// The int overload of Random.Range excludes the maximum, so a clip array of 3 gives
			// indexes 0, 1 or 2.
			int index = Random.Range (0, goalSoundClip.Length);
			// PlayOneShot lets overlapping effects play together on the same AudioSource without
			// cutting each other off.
			GetComponent<AudioSource>().PlayOneShot (goalSoundClip [index]);
		}
	}

	public void playWhistleSound()
	{
		if (ControllerScript.isSoundOn ()) {
			Debug.Log ("audio.PlayOneShot(whistleSoundClip);");
			GetComponent<AudioSource>().PlayOneShot (whistleSoundClip);
		}
	}

	public void playKickSound()
	{
		if (ControllerScript.isSoundOn ()) {
			GetComponent<AudioSource>().PlayOneShot (playerKickSound);
		}
	}

	public void playPassSound()
	{
		if (ControllerScript.isSoundOn ()) {
			GetComponent<AudioSource>().PlayOneShot (playerPassSound);
		}
	}

	public void playTackleSound()
	{
		if (ControllerScript.isSoundOn ()) {
			GetComponent<AudioSource>().PlayOneShot (playerTackleSound);
		}
	}
}
