/*
 * Shows the "not enough coins" popup for one item and offers a route to the store. Callers set the
 * static itemName and itemCost before the popup is instantiated, because Start reads them once to
 * fill the labels. OK closes whichever menu MenuManager.state names, opens the store and records
 * where to return. Cancel only closes the popup.
 */
using UnityEngine;

public class CoinsAlertMenuListener : MonoBehaviour {


	/// <summary>
	/// Shared across instances and read in Start, so it must be assigned before the popup object is
	/// created.
	/// </summary>
	public static string itemName;
	public static int itemCost;

	public UILabel itemNameLabel;
	public UILabel itemCostLabel;
	public UILabel descriptionLabel;
	public GameObject alertBoxBody;

	public GameObject getButton;

	void Awake () {
		// With ignoretimescale the grow-in animation still runs while Time.timeScale is 0.
		iTween.ScaleFrom (alertBoxBody, iTween.Hash ("x", 0, "y", 0, "z", 0, "Time", 0.6f, "ignoretimescale", true));
	}
	void Start () {
		getButton.SetActive (false);
		// Example: itemCost 500 and a balance of 320 give 180, shown as "180 More Needed"; a
		// balance above the cost gives a negative count.
		int coinsNeeded =  CoinsAlertMenuListener.itemCost - GameConstants.getCoins();


		itemNameLabel.text = CoinsAlertMenuListener.itemName;
		itemCostLabel.text = "" + CoinsAlertMenuListener.itemCost;
		descriptionLabel.text="" + coinsNeeded + " More Needed";
	}
	
	
	public void OKButtonClicked()
	{
		Debug.Log ("CURRENT STATE "+ MenuManager.state +"  "+ MenuManager.MenuState.SELECTION_MENU);
		switch (MenuManager.state) {
		case MenuManager.MenuState.SELECTION_MENU :
			
			Debug.Log("destory selection menu ");
			Object.Destroy (GameObject.FindGameObjectWithTag ("SelectionMenu"));
			break;
		case MenuManager.MenuState.STADIUM_SELECTION_MENU :
			Object.Destroy (GameObject.FindGameObjectWithTag ("StadiumSelectionMenu"));
			break;
		}
		// Saved before state is overwritten, so the store knows which menu it was opened from.
		MenuManager.previousState = MenuManager.state;
		Object.Instantiate (Resources.Load ("Menus/StoreMenu"));
		MenuManager.state = MenuManager.MenuState.STORE_MENU;
		// Removes the whole popup hierarchy, not just the button that holds this script.
		Object.Destroy (transform.root.gameObject);
	}
	
	public void CancelButtonClicked()
	{
		Object.Destroy (transform.root.gameObject);
	}

}
