/*
 * Fills a grid of country buttons with the teams of the selected map. Each child up to the number
 * of teams gets the team name as its sprite, as its normal, hover and pressed button sprites, and
 * as its object name. Children beyond the team list are destroyed. Back reopens the map selection
 * menu and destroys this menu's root.
 */
using UnityEngine;

public class CountrySelectionMenuListener : MonoBehaviour
{
	public GameObject countryButtonsParent;
	// Use this for initialization
	void Start ()
	{
		string[] teams = LevelSelectionManager.instance.teamsForContinent (LevelSelectionManager.instance.selectedMapNumber);
		for (int i=0; i<countryButtonsParent.transform.childCount; i++) {
			if (i < teams.Length) {
				Debug.Log (teams [i]);
				countryButtonsParent.transform.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = teams [i];

				countryButtonsParent.transform.GetChild (i).gameObject.GetComponent<UIButton> ().normalSprite = teams [i];
				countryButtonsParent.transform.GetChild (i).gameObject.GetComponent<UIButton> ().hoverSprite = teams [i];
				countryButtonsParent.transform.GetChild (i).gameObject.GetComponent<UIButton> ().pressedSprite = teams [i];
				// The rename matters because CountrySelectionButtonListener reads gameObject.name
				// as the chosen opponent.
				countryButtonsParent.transform.GetChild (i).gameObject.name = teams [i];
				
			} else {
				// Destroy only takes effect at the end of the frame, so childCount and the child
				// indices stay stable while the loop runs.
				Object.Destroy (countryButtonsParent.transform.GetChild (i).gameObject);
			}
		}
	}
	
	public void backButtonClicked ()
	{
		Object.Instantiate (Resources.Load ("Menus/MapSelectionMenu"));
		Object.Destroy (transform.root.gameObject);
	}

	public void countryFlagButtonClicked (GameObject countryFlag)
	{

	}
}
