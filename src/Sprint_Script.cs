using UnityEngine;

public class Sprint_Script : MonoBehaviour {

	void Start () {
	
	}

	/// <summary>
	/// Any touch held still on the button sprints; without one, a touch that is off the button or
	/// moving clears sprint.
	/// </summary>
	void Update () {
		bool pressed = false;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.touches[i];
			if (touch.phase == TouchPhase.Stationary && GetComponent<GUITexture>().HitTest(touch.position)) {
				pressed = true;
				ControllerScript.sprintEnabled = true;
				Debug.Log("Sprint Pressed");
			}
			else if (!pressed) {
				ControllerScript.sprintEnabled = false;
				Debug.Log("Sprint Released");
			}
		}
	}
}
