using UnityEngine;

public class Shoot_Script : MonoBehaviour {
	
	public GameObject sphere;

	/// <summary>
	/// Each flag is set when any touch on the button is held (or ended), else cleared. With no
	/// touches the flags keep their old values. A finger moving on the button never counts as held.
	/// </summary>
	void Update () {
		bool held = false, ended = false;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.touches[i];
			if (touch.phase == TouchPhase.Stationary &&  GetComponent<GUITexture>().HitTest(touch.position)) {
				
				// script to sphere
				held = true;
				sphere.GetComponent<Sphere>().pressiPhoneShootButton = true;
			}
		
			else if (!held) {
				sphere.GetComponent<Sphere>().pressiPhoneShootButton = false;
			}

			if (touch.phase == TouchPhase.Ended &&  GetComponent<GUITexture>().HitTest(touch.position)) {
				// script to sphere
				ended = true;
				sphere.GetComponent<Sphere>().pressiPhoneShootButtonEnded = true;
			}
			
			else if (!ended) {
				sphere.GetComponent<Sphere>().pressiPhoneShootButtonEnded = false;
			}
		}
	}
}
