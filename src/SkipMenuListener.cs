using UnityEngine;

public class SkipMenuListener : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
	private void OnClick()
	{
		if(this.name.Equals("btnSkip"))
		{
			//the code for the break time skip if break time is running
			
			if(GameConstants.isHalfTimeAnimationRunning)
			{
				this.gameObject.SetActive (false);
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<InGameState_Script> ().PlayHalfTimeAnimation();
			}
			else
			{
				this.gameObject.SetActive (false);
			}
			
		}
	}
	
}
