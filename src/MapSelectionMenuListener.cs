/*
 * Continent map menu. Each of the six buttons passes its continent number, 1 to 6, to a shared
 * helper that stores it and opens the country menu. Back switches the ads to the main menu state
 * when a "UI" object exists, then reopens the main menu. Every path destroys this menu's root.
 */
using UnityEngine;

public class MapSelectionMenuListener : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{


        
	}
	
	public void oneButtonClicked ()
	{
        openTeamSelectionMenuForContinent(1);
	}

	public void twoButtonClicked ()
	{
        openTeamSelectionMenuForContinent(2);
	}

	public void threeButtonClicked ()
	{
        openTeamSelectionMenuForContinent(3);
	}

	public void fourButtonClicked ()
	{
        openTeamSelectionMenuForContinent(4);
	}

	public void fiveButtonClicked ()
	{
        openTeamSelectionMenuForContinent(5);
	}

	public void sixButtonClicked ()
	{
        openTeamSelectionMenuForContinent(6);
	}
	
	public void backButtonClicked ()
	{
		GameObject UI = GameObject.FindGameObjectWithTag ("UI");
		if (UI != null) {
			AdConstants.currentState = AdConstants.States.OnMainMenu;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
		}
		Object.Instantiate (Resources.Load ("Menus/MainMenu"));
		Object.Destroy (transform.root.gameObject);
	}
	
	/// <summary>
	/// The country menu is created before selectedMapNumber is set. This works because that menu
	/// reads the number in its Start, which Unity runs later, not during Instantiate.
	/// </summary>
	private void openTeamSelectionMenuForContinent (int continentNumber)
	{
		Object.Instantiate (Resources.Load ("Menus/CountrySelectionMenu"));

        LevelSelectionManager.instance.selectedMapNumber = continentNumber;
  

		Object.Destroy (transform.root.gameObject);
	}
}
