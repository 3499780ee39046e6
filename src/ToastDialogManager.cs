using UnityEngine;

public class ToastDialogManager : MonoBehaviour
{
	// set by the caller before the toast is made
	public static string message;

	public UILabel messageLabel;
	public float showTime = 2;

	void Start ()
	{
		messageLabel.text = message;
	}

	// unscaled time: the toast also goes while the game is paused
	void Update ()
	{
		showTime -= Time.unscaledDeltaTime;
		if (showTime <= 0) {
			Destroy (gameObject);
		}
	}
}
