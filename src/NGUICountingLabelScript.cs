using UnityEngine;

public class NGUICountingLabelScript : MonoBehaviour
{
	public int endingValue;
	private int currentValue;

	// counts up a step a frame, also while the game is paused
	void Update ()
	{
		if (currentValue < endingValue) {
			currentValue = System.Math.Min (endingValue, currentValue + 1 + endingValue / 60);
			GetComponent<UILabel> ().text = "" + currentValue;
		}
	}
}
