using UnityEngine;

public class MenuMusicController : MonoBehaviour
{
	public static MenuMusicController instance;

	// one copy plays across the scenes; a later one hands over to it
	void Awake ()
	{
		if (instance) {
			instance.play ();
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		play ();
	}

	public void play ()
	{
		if (ControllerScript.isSoundOn () && !GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void stop ()
	{
		GetComponent<AudioSource> ().Stop ();
	}
}
