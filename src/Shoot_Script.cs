using UnityEngine;

public class Shoot_Script : MonoBehaviour {
	
	public GameObject sphere;

	/// <summary>
	/// Every touch overwrites both flags, so with several touches the last one decides. With no
	/// touches the flags keep their old values. A finger moving on the button never counts as held.
	/// </summary>
	void Update () {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.touches[i];
			if (touch.phase == TouchPhase.Stationary &&  GetComponent<GUITexture>().HitTest(touch.position)) {
				
				// script to sphere
				sphere.GetComponent<Sphere>().pressiPhoneShootButton = true;
			}
		
			else{
				sphere.GetComponent<Sphere>().pressiPhoneShootButton = false;
			}

			if (touch.phase == TouchPhase.Ended &&  GetComponent<GUITexture>().HitTest(touch.position)) {
				// script to sphere
				sphere.GetComponent<Sphere>().pressiPhoneShootButtonEnded = true;
			}
			
			else{
				sphere.GetComponent<Sphere>().pressiPhoneShootButtonEnded = false;
			}
		}
	}
}
