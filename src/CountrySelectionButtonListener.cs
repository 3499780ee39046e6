/*
 * Handles a country flag click: stores this object's name, which the country menu sets to a team
 * name, as the opponent and loads gameplay.
 */
using UnityEngine;

public class CountrySelectionButtonListener : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	void OnClick ()
	{
		LevelSelectionManager.instance.selectedOponentCountry = gameObject.name;
		Debug.Log ("--->>>> " + LevelSelectionManager.instance.selectedOponentCountry);
		ControllerScript.LoadGamePlayScene ();

	}


}
