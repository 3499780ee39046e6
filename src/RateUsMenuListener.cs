/*
 * Rate prompt: one button opens the rating URL and records that the user rated; the other only
 * closes the prompt.
 */
using UnityEngine;

public class RateUsMenuListener : MonoBehaviour {


	void Start () {
	
	}



	public void RateNowButtonClicked()
	{
		Application.OpenURL(GameConstants.ratepopubUrl);
		ControllerScript.userHasRatedApp();
		Destroy (transform.root.gameObject);
	}

	public void LaterButtonClicked()
	{
		Destroy (transform.root.gameObject);
	}
}
