/*
 * Runs the stadium picker: it shows the current stadium's name, removes lock overlays for unlocked
 * stadiums and moves on to the versus menu once a stadium is chosen. A locked stadium is bought
 * with coins through a confirm dialog when the balance covers the price; otherwise a coins dialog
 * opens. isStadium2Unlock records which stadium the open dialog is about, because one confirm
 * handler serves both. In-app purchase results unlock a stadium by key and advance the same way.
 */
using UnityEngine;

public class StadiumSelectionMenu : MonoBehaviour {

	/// <summary>
	/// True means the open confirm dialog is for stadium 2 and false for stadium 3; it is set just
	/// before each dialog opens.
	/// </summary>
	private bool isStadium2Unlock=false;
	public GameObject nextButtonGameObject;
	
	public UILabel stadiumNameLabel;
	
	public GameObject lockStadium_2;
	public GameObject lockStadium_3;
	
	public GameObject menuItemsWidget;
	
	private void Awake(){
		// Called in Awake, so the menu items start animating before Start fills in the label.
		MenuManager.setVisibleAnimated(menuItemsWidget);
	}
	
	void Start () {
		
		isStadium2Unlock=false;
		
		// Ids 1, 2 and 3 map to FRANCE, BRAZIL and GERMANY; any other id leaves the label as it
		// was.
		if(ControllerScript.getCurrentSelectedStadium()==1){
			stadiumNameLabel.text="FRANCE";
		}else if(ControllerScript.getCurrentSelectedStadium()==2){
			stadiumNameLabel.text="BRAZIL";
		}else if(ControllerScript.getCurrentSelectedStadium()==3){
			stadiumNameLabel.text="GERMANY";
		}
		
		if(ControllerScript.isStadiumUnlock("stadium2")){
			// The lock overlay is destroyed rather than hidden, so it is gone for the rest of this
			// menu's life.
			Destroy(lockStadium_2);
		}
		if(ControllerScript.isStadiumUnlock("stadium3")){
			Destroy(lockStadium_3);
		}
	}
	
	/// <summary>
	/// Stadium 1 has no lock check, so it can always be selected.
	/// </summary>
	public void stadiumOneButtonClicked(){
		
		ControllerScript.setCurrentSelectedStadium(1);
		stadiumNameLabel.text="FRANCE";
		nextButtonClicekd();
	}
	
	public void stadiumTwoButtonClicked(){
		
		if(ControllerScript.isStadiumUnlock("stadium2")){
			ControllerScript.setCurrentSelectedStadium(2);
			stadiumNameLabel.text="BRAZIL";
			nextButtonClicekd();
		
		}else{
			
			// An equal balance is enough: with a price of 500 and 500 coins the dialog opens, and
			// buying leaves 0.
			if(GameConstants.coinsToUnlockStadium2<=GameConstants.getCoins()){
				isStadium2Unlock=true;
				AlertDialogManager.AlertDialogConfirmButtonClicked+=AlertDialogConfirmButtonClicked;
				AlertDialogManager.descriptionText="Unlock STADIUM for "+GameConstants.coinsToUnlockStadium2+" coins";
				AlertDialogManager.enableCloseButton=true;	
				Instantiate(Resources.Load("SubMenus/AlertDialog"));
				
				
			}else{
				// With too few coins, these static fields tell the coins dialog which price and
				// name to show.
				CoinsAlertMenuListener.itemCost=GameConstants.coinsToUnlockStadium2;
				CoinsAlertMenuListener.itemName="BRAZIL";
				Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
				
			}
		}
	}
	
	public void stadiumThreeButtonClicked(){
	
		if(ControllerScript.isStadiumUnlock("stadium3")){
			ControllerScript.setCurrentSelectedStadium(3);
			stadiumNameLabel.text="GERMANY";
			nextButtonClicekd();
		}else{
			if(GameConstants.coinsToUnlockStadium3<=GameConstants.getCoins()){
				// Cleared so the shared confirm handler takes the stadium 3 branch.
				isStadium2Unlock=false;
				AlertDialogManager.AlertDialogConfirmButtonClicked+=AlertDialogConfirmButtonClicked;
				AlertDialogManager.descriptionText="Unlock STADIUM for "+GameConstants.coinsToUnlockStadium3+" coins";
				AlertDialogManager.enableCloseButton=true;	
				Instantiate(Resources.Load("SubMenus/AlertDialog"));
				
				
			}else{
				CoinsAlertMenuListener.itemCost=GameConstants.coinsToUnlockStadium3;
				CoinsAlertMenuListener.itemName="GERMANY";
				Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
				
			}
		}
	}
	
	
	public void backButtonClicked(){
		
		// Rebuilds the menu that matches the current game mode; for any other mode the method only
		// destroys this menu.
		if(GameModeManager.mode==GameModeManager.GameMode.QUICK_MATCH)
		{
			Instantiate(Resources.Load("Menus/SelectionMenu"));
		}
		else if(GameModeManager.mode==GameModeManager.GameMode.KNOCKOUT){
			Instantiate(Resources.Load("Menus/KnockoutLevelsMenu"));
		}
		else if(GameModeManager.mode==GameModeManager.GameMode.TOURNAMENT){
			Instantiate(Resources.Load("Menus/TournamentLevelsMenu"));
		}
		Destroy(transform.root.gameObject);
	}
	
	
	/// <summary>
	/// Every successful selection ends here, and this menu is replaced by the versus menu.
	/// </summary>
	public void nextButtonClicekd(){
	
		Instantiate(Resources.Load("Menus/VersusMenu"));
		Destroy(transform.root.gameObject);
	}
	
	
	private void AlertDialogConfirmButtonClicked(){
		
		if(isStadium2Unlock){
		
			// Coins are deducted by writing back the balance minus the price; the price was
			// checked against the balance before the dialog opened.
			GameConstants.updateCoins(GameConstants.getCoins()-GameConstants.coinsToUnlockStadium2);
			ControllerScript.unlockStadium("stadium2");
			ControllerScript.setCurrentSelectedStadium(2);
			Destroy(lockStadium_2);
			CoinsAlertMenuListener.itemName="BRAZIL";
			ControllerScript.setCurrentSelectedStadium(2);
			nextButtonClicekd();

			
		}else{
			GameConstants.updateCoins(GameConstants.getCoins()-GameConstants.coinsToUnlockStadium3);
			ControllerScript.unlockStadium("stadium3");
			ControllerScript.setCurrentSelectedStadium(3);
			Destroy(lockStadium_3);
			CoinsAlertMenuListener.itemName="GERMANY";
			ControllerScript.setCurrentSelectedStadium(3);
			nextButtonClicekd();
			
		}
	
	}
	
	public void animateNextButton(){
		iTween.ScaleFrom(nextButtonGameObject, iTween.Hash("x",2 ,"y",2 ,"z",2 ,"Time",1,"EaseType","easeOutBounce"));
	}
	
	
	public void InappPurchaseSuccessfull(string itemKey){
	
		Debug.Log("InAppSuccessfull KEY "+itemKey);
	
		// The key is compared with each stadium key separately; a key that matches neither still
		// advances to the versus menu, with the stored stadium unchanged.
		if(itemKey.Equals(GameConstants.INAPPKEY_BRAZIL_STADIUM)){
	
			ControllerScript.unlockStadium("stadium2");
			ControllerScript.setCurrentSelectedStadium(2);
			
		}
		if(itemKey.Equals(GameConstants.INAPPKEY_GERMANY_STADIUM)){
			
			ControllerScript.unlockStadium("stadium3");
			ControllerScript.setCurrentSelectedStadium(3);
			
		}
		
		nextButtonClicekd();

	}
	
	void OnDestroy() {
		 // This menu subscribes only to the confirm event, so only that handler is removed.
		 AlertDialogManager.AlertDialogConfirmButtonClicked-=AlertDialogConfirmButtonClicked;
	 }
}
