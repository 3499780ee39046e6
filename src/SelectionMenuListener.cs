/*
 * Drives the mode selection menu: quick match, knockout, tournament, training, store and back.
 * Each navigation step sets GameModeManager.mode and the MenuManager state, spawns the next menu
 * prefab from Resources and destroys this menu's root object. Locked knockout and tournament modes
 * are bought with coins through a shared AlertDialogManager confirm event. Its handler is added
 * when the dialog opens and removed in OnDestroy.
 */
using UnityEngine;

public class SelectionMenuListener : MonoBehaviour
{
	/// <summary>
	/// Tells the shared confirm handler which mode the open dialog is for; the most recent Open
	/// call sets it.
	/// </summary>
	bool isTournmaentGoingToUnlock=false; 
	public GameObject menuItemsWidget;
	public GameObject lockIconKnockoutGameObject;
	public GameObject lockIconTournamentGameObject;
	public static string centerObject;
	// Use this for initialization
	void Awake()
	{
		MenuManager.setVisibleAnimated(menuItemsWidget);
	}

	/// <summary>
	/// Removes the lock icons for any mode already unlocked when this menu was created.
	/// </summary>
	void Start () {
		if (GameConstants.isTournamentUnlock()) {
			Destroy(lockIconTournamentGameObject);
		}
		if(GameConstants.isKnockoutUnlocked()){
			Destroy(lockIconKnockoutGameObject);
		}
	}

	public void OpenQucikGame () 
	{
		GameModeManager.mode = GameModeManager.GameMode.QUICK_MATCH;
		
		MenuManager.previousState = MenuManager.MenuState.SELECTION_MENU;
		MenuManager.state = MenuManager.MenuState.STADIUM_SELECTION_MENU;
		Instantiate (Resources.Load ("Menus/StadiumSelectMenu"));
		Destroy(this.transform.root.gameObject);
	}

	/// <summary>
	/// There are three outcomes. If knockout is already unlocked, it starts at once. If there are
	/// enough coins, a confirmation is requested: with a cost of 500 and 600 coins held, the dialog
	/// appears. Otherwise the coins alert shows the cost and item name.
	/// </summary>
	public void OpenKnockout () 
	{
		if (GameConstants.isKnockoutUnlocked()) {
			startKnockout();
		}
		else if (GameConstants.coinsToUnlockKnockOut <= GameConstants.getCoins()) {
			isTournmaentGoingToUnlock=false;
			AlertDialogManager.AlertDialogConfirmButtonClicked+=AlertDialogConfirmButtonClicked;
			AlertDialogManager.descriptionText ="Unlock KNOCKOUT MODE for "+ GameConstants.coinsToUnlockKnockOut +" coins";
			AlertDialogManager.enableCloseButton=true;
			Instantiate(Resources.Load("SubMenus/AlertDialog"));
		}
		else{
			CoinsAlertMenuListener.itemCost = GameConstants.coinsToUnlockKnockOut;
			CoinsAlertMenuListener.itemName="KnockOut Mode";
			Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
		}
	}
	void startKnockout(){
		GameModeManager.mode = GameModeManager.GameMode.KNOCKOUT;
		MenuManager.state = MenuManager.MenuState.KNOCKOUT_MENU;
		Instantiate (Resources.Load ("Menus/KnockoutLevelsMenu"));
		Destroy(this.transform.root.gameObject);
	}
	void startTournament(){
		GameModeManager.mode = GameModeManager.GameMode.TOURNAMENT;
		MenuManager.state = MenuManager.MenuState.TOURNAMENT_MENU;
		Instantiate (Resources.Load ("Menus/TournamentLevelsMenu"));
		Destroy (this.transform.root.gameObject);
	}
	public void Opentournament () 
	{
		if(GameConstants.isTournamentUnlock()){
			startTournament();
		}else if (GameConstants.coinsToUnlockTournament <= GameConstants.getCoins()) {
			isTournmaentGoingToUnlock=true;
			AlertDialogManager.AlertDialogConfirmButtonClicked+=AlertDialogConfirmButtonClicked;
			AlertDialogManager.descriptionText ="Unlock TOURNAMENT MODE for "+ GameConstants.coinsToUnlockTournament +" coins";
			AlertDialogManager.enableCloseButton=true;
			Instantiate(Resources.Load("SubMenus/AlertDialog"));
		}
		else{
			CoinsAlertMenuListener.itemCost = GameConstants.coinsToUnlockTournament;
			CoinsAlertMenuListener.itemName="Tournament Mode";		
			Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
		}
	}

	public void OpenTraningMatch()
	{
		GameModeManager.mode = GameModeManager.GameMode.TRAINING;
	
		Instantiate (Resources.Load ("SubMenus/LoadingMenu"));
		// No Destroy call here, because the non-additive scene load unloads this menu along with
		// the rest of the current scene.
		Application.LoadLevelAsync ("Football_Match");
		
	}

	public void OpenRemoveAdsDialog () 
	{


	}
	
	public void OpenRateUsDialog()
	{
		Debug.Log (" open rate us dialog. ");
	}
	
	public void BackButtonClicked () 
	{
		GameObject tagUI = GameObject.FindGameObjectWithTag("UI");
		// The ad state changes only when a UI-tagged object exists; menu navigation goes ahead
		// either way.
		if(tagUI != null){
			AdConstants.currentState = AdConstants.States.OnMainMenu;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
		}
		MenuManager.previousState = MenuManager.MenuState.SELECTION_MENU;
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
	
		Instantiate (Resources.Load ("Menus/MainMenu"));
		
		//destroy the current menu
		Destroy (this.transform.root.gameObject);
	}



	public void openStoreMenu () 
	{
		Instantiate (Resources.Load ("Menus/StoreMenu"));
		
		MenuManager.previousState = MenuManager.MenuState.SELECTION_MENU;
		MenuManager.state = MenuManager.MenuState.STORE_MENU;
		
		//destroy the current menu
		Destroy (this.transform.root.gameObject);
	}

	/// <summary>
	/// Subtracts the cost from the coin balance read at confirm time and shows the achievement
	/// dialog only on the first unlock. It then records the unlock and opens that mode's menu.
	/// </summary>
	void AlertDialogConfirmButtonClicked(){
		if (isTournmaentGoingToUnlock) {
			Debug.Log ("isTournmaentGoingToUnlock");
			GameConstants.updateCoins (GameConstants.getCoins () - GameConstants.coinsToUnlockTournament);
			if(!AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.UNLOCKTOURNAMENT)){
				Instantiate(Resources.Load("SubMenus/AchievementDialog"));

				AchievementManager.UnlockAchievement(AchievementManager.AchievementNames.UNLOCKTOURNAMENT);
			}
			GameAnalyticsManager.SendCustomEvent("Unlock:tournament");
			GameConstants.unLockTournament ();
			startTournament();
		}else{
			Debug.Log ("KnockOutIs Going to be unlocked");
			GameConstants.updateCoins (GameConstants.getCoins () - GameConstants.coinsToUnlockKnockOut);
			if(!AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.UNLOCKKNOCKOUT)){
				Instantiate(Resources.Load("SubMenus/AchievementDialog"));

				AchievementManager.UnlockAchievement(AchievementManager.AchievementNames.UNLOCKKNOCKOUT);
			}
			GameAnalyticsManager.SendCustomEvent("Unlock:knockout");
			GameConstants.unlockKnockout();
			startKnockout();		
		}
	}
	/// <summary>
	/// startKnockout and startTournament destroy the root, which leads here, so the static event
	/// stops pointing at a destroyed listener.
	/// </summary>
	void OnDestroy(){
		AlertDialogManager.AlertDialogConfirmButtonClicked-=AlertDialogConfirmButtonClicked;
	}
}
