/*
 * Turns HUD button presses into static flags on ControllerScript and keeps the HUD widgets in step
 * with them. Sprint runs on a meter. Pressing starts a charge that Update fills up to
 * sprintDuration and then drains back to zero, and a new sprint starts only from an empty meter.
 * Golden shoe mode skips the meter. Snatches spend a shared count unless perfect snatch is
 * unlocked, and a dialog is loaded from Resources when an item is missing.
 */
using UnityEngine;

public class HudButtonListener : MonoBehaviour {
	
	public float sprintDuration = 100f;
	
	public Sphere sphere;
	/// <summary>
	/// Meter level. It rises while sprinting and falls while resting.
	/// </summary>
	private float sprintCounter = 0f;
	private bool isSprintButtonPressed = false;
	
	public UILabel perfectSnatchCounterLabel;
	
	public UISlider sprintSlider;
	public UISprite sprintButton;
	public UISprite goldenShoeButton;
	
	public UISprite kamcordReplayButton;
	
	public UILabel notificationLabel;

    public GameObject joystickDummyButton;
	
	// Use this for initialization
	void Start () {
		// Training mode has no scores, so the score display is hidden.
		if (GameModeManager.mode == GameModeManager.GameMode.TRAINING)
		{
			HideHudScoresInTrainingMode ();
		}	
		
		if(perfectSnatchCounterLabel)
		{
			perfectSnatchCounterLabel.text = "" + StoreItemsManagerScript.perfectSnatchAvailableCount;
		}	

		// With unlimited snatches there is nothing to count, so the label goes away. Later updates
		// check the label before writing to it.
		if(StoreItemsManagerScript.isPerfectSnatchUnlocked())
			if(perfectSnatchCounterLabel != null)
				Destroy(perfectSnatchCounterLabel.gameObject);
		
		kamcordReplayButton.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
		// The meter fills at 30 per second and drains at 20 per second. With sprintDuration 100, a
		// full hold lasts about 3.3 s and then takes 5 s to empty.
		if (sprintCounter <= sprintDuration && isSprintButtonPressed){
			sprintCounter += 30*Time.deltaTime;	
			ControllerScript.sprintEnabled = true;
		}
		if(sprintCounter >= sprintDuration){
			isSprintButtonPressed = false;
		}
		if(sprintCounter > 0 && !isSprintButtonPressed){
			sprintCounter -= 20f * Time.deltaTime;
			ControllerScript.sprintEnabled = false;	
		}
		// Shows the unused part of the meter. For example, a counter of 25 gives 0.75, and an
		// empty meter gives 1.
		sprintSlider.value = 1-(sprintCounter/100);
		
		// A held "a" key repeats the kick on every frame.
		if(Input.GetKey("a"))
		{
			kickButtonPressed();
		}
	}
	
	public void replaySkipButtonClicked()
	{
		Debug.Log("Jane Doe");
	}
	
	public void pauseButtonClicked()
	{
		// The menu opens only while time is running, so a zero timescale blocks a second menu.
		if(Time.timeScale > 0)
		{
			Instantiate(Resources.Load("SubMenus/PauseMenu"));
			
			GameObject gameCore = GameObject.FindGameObjectWithTag("UI");
			if (gameCore != null)
			{
				AdConstants.currentState = AdConstants.States.OnPause;
				gameCore.GetComponent<AdController>().ChangeState();
			}
		}
	}
	
	public void passButtonPressed()
	{
		ControllerScript.playerPassEnabled = true;
	}
	
	public void passButtonReleased()
	{
	}
	
	public void kickButtonPressed()
	{
		Debug.Log("----->>>   kickButtonPressed");
		ControllerScript.playerKickEnabled = true;			
}
	
		public void kickButtonReleased()
	{
		Debug.Log("----->>>   kickButtonReleased");
	}
	
	public void sprintButtonPressed()
	{
		if(ControllerScript.playerGoldenShoeEnabled == true)
		{
			ControllerScript.sprintEnabled = true;
		}else
		{
			// A new sprint can begin only after the meter has drained fully.
			if(sprintCounter <= 0){
				isSprintButtonPressed = true;
			}
		}
	}
	
	public void sprintButtonReleased()
	{
		if(ControllerScript.playerGoldenShoeEnabled == true)
		{
			ControllerScript.sprintEnabled = false;
		}
		else{
			// An early release switches Update to draining.
			isSprintButtonPressed = false;
		}
	}
	
	public void goldenShoeButtonPressed()
	{
		// The sprite name serves as the on/off state. Turning on needs the unlimited energy
		// unlock, and turning off restores both buttons.
		if(goldenShoeButton.spriteName == "goldenShoeNormal"){
			if(StoreItemsManagerScript.isUnlimitedEnergyUnlocked() == true)
			{
				goldenShoeButton.spriteName = "goldenShoePressed";
				goldenShoeButton.gameObject.GetComponent<UIButton>().normalSprite = "goldenShoePressed";
				goldenShoeButton.gameObject.GetComponent<UIButton>().pressedSprite = "goldenShoePressed";
				sprintButton.spriteName = "goldenButton";
				sprintButton.gameObject.GetComponent<UIButton>().normalSprite = "goldenButton";
				sprintButton.gameObject.GetComponent<UIButton>().pressedSprite = "goldenButton";
				ControllerScript.playerGoldenShoeEnabled = true;
			}
			else{
				//showGoldenShoe Unlock Popup
				Instantiate(Resources.Load("SubMenus/UnlimitedEnergyDialog"));
			}
		}
		else{
			goldenShoeButton.spriteName = "goldenShoeNormal";
			goldenShoeButton.gameObject.GetComponent<UIButton>().normalSprite = "goldenShoeNormal";
			goldenShoeButton.gameObject.GetComponent<UIButton>().pressedSprite = "goldenShoeNormal";
			sprintButton.spriteName = "normalButton";
			sprintButton.gameObject.GetComponent<UIButton>().normalSprite = "normalButton";
			sprintButton.gameObject.GetComponent<UIButton>().pressedSprite = "normalButton";
			ControllerScript.playerGoldenShoeEnabled = false;
		}
	}
	
	public void snatchButtonClicked()
	{
		// Snatching is ignored while a PlayerTeam1 player holds the ball.
		if(sphere.owner && sphere.owner.gameObject.tag == "PlayerTeam1")
		{
			return;
		}
		
		if(StoreItemsManagerScript.isPerfectSnatchUnlocked())
		{
			ControllerScript.playerForceSnatchEnabled = true;
		}
		else
		{
			// Each snatch uses one from the stock. For example, 3 becomes 2 and the label updates.
			if(StoreItemsManagerScript.perfectSnatchAvailableCount > 0)
			{
				StoreItemsManagerScript.perfectSnatchAvailableCount = StoreItemsManagerScript.perfectSnatchAvailableCount - 1;
				if(perfectSnatchCounterLabel)
				{
					perfectSnatchCounterLabel.text = "" + StoreItemsManagerScript.perfectSnatchAvailableCount;
				}	
				ControllerScript.playerForceSnatchEnabled = true;
			}else
			{
				//Spawn the dialog to buy or earn free snatches.
				Instantiate(Resources.Load("SubMenus/PerfectSnatchDialog"));
			}
		}
		
		Debug.Log("Enable Snatch");
	}
	
	private void HideHudScoresInTrainingMode()
	{
		GameObject hudScores = GameObject.FindGameObjectWithTag("HudScores");
		if (hudScores != null){
			hudScores.SetActive(false);
		}
	}
	
	public void showKamcordReplay()
	{
	}
	
	public void showReplayButton()
	{
	}
	
	public void hideReplayButton()
	{
	}
	
	public void showNotificationLabelForText(string text, float animationDuration)
	{
		notificationLabel.text = text;
		// Grows the label over animationDuration, even when paused. When it finishes,
		// hideNotificationLabel runs on this object.
		iTween.ScaleTo(notificationLabel.gameObject, iTween.Hash("x",1, "y",1, "z",1,"Time", animationDuration, "oncomplete", "hideNotificationLabel", "oncompletetarget", this.gameObject, "ignoretimescale",true));
	}
	
	public void hideNotificationLabel()
	{
		// Waits 1 s and then shrinks the label away over 0.2 s.
		iTween.ScaleTo(notificationLabel.gameObject, iTween.Hash("x",0, "y",0, "z",0,"Time",0.2f,"ignoretimescale",true, "delay",1.0f));
	}

    public void joystickDummyButtonClicked()
    {
        joystickDummyButton.SetActive(false);
    }
}
