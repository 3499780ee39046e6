/*
 * Resumes play from the half-time menu: restores normal time, has the main camera's
 * InGameState_Script set up the second half, and removes the menu.
 */
using UnityEngine;

public class HalfTimeMenuListener : MonoBehaviour {
    
    void Start ()
    {
	}

    public void startMatchButtonClicked()
    {
        Time.timeScale = 1;
        Camera.main.GetComponent<InGameState_Script>().setupGameAfterHalfTime();
        Destroy(gameObject.transform.root.gameObject);
        Camera.main.GetComponent <InGameState_Script>().setupGameAfterHalfTime();
    }
}
