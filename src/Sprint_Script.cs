using UnityEngine;

public class Sprint_Script : MonoBehaviour {

	void Start () {
	
	}

	/// <summary>
	/// The last touch wins, and any touch that is off the button or moving clears sprint.
	/// </summary>
	void Update () {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.touches[i];
			if (touch.phase == TouchPhase.Stationary && GetComponent<GUITexture>().HitTest(touch.position)) {
				ControllerScript.sprintEnabled = true;
				Debug.Log("Sprint Pressed");
			}
			else {
				ControllerScript.sprintEnabled = false;
				Debug.Log("Sprint Released");
			}
		}
	}
}
