/*
 * Runs the team picker. The up and down arrows or a slider flag change the shown team, and each
 * pick is written straight into GameConstants.mySelectedTeam. The team held at Start is kept so
 * that back and cancel can restore it. Next saves a first-time pick at once; a changed team needs
 * confirmation through the shared alert dialog, where confirming saves it and resets knockout and
 * tournament progress; an unchanged team just moves on. Every path that moves on goes through
 * OpenSelectionMenu.
 */
using UnityEngine;

public class TeamSelectionMenuListener : MainMenuListener{
	
	public UISprite team1Logo;	//selected Team Logo
	private int indexOfTeam1; //current selelcted Flag index
	private string[] arrayOfTeamLogo; //array of all the flags
	/// <summary>
	/// The team in place when the menu opened; empty means no team has been chosen yet.
	/// </summary>
	private string prevSelectedTeam;

	public UILabel teamName;
	
	
	void Start () {
	
		prevSelectedTeam=GameConstants.mySelectedTeam;

		arrayOfTeamLogo= ControllerScript.getArrayOfTeams();
		
		// With no team chosen, the first entry in the list is shown as the default.
		if(GameConstants.mySelectedTeam==string.Empty){
			GameConstants.mySelectedTeam=arrayOfTeamLogo[0];	
		}
		team1Logo.spriteName=GameConstants.mySelectedTeam;
		// IndexOf gives -1 if the stored team is not in the list, and the next down arrow then
		// moves to index 0.
		indexOfTeam1=System.Array.IndexOf(arrayOfTeamLogo,GameConstants.mySelectedTeam);
	}
	
	
	//called whenever clicked on a button or flag
	void OnClick() {      
    
    	// Chooses the action by this object's name; only the two arrow names do anything, through
    	// TeamSelectionManager.
    	if(name.Equals("DownArrow_1")){ //team1 down flag clicked
			TeamSelectionManager.instance.selectNextTeam(1);
		}else if(name.Equals("UpArrow_1")){ //team1 up flag clicked
			TeamSelectionManager.instance.selectPreviousTeam(1);
		}else if(name.Equals("StartButton")){ // begin button clicked (deprecated)
		
		}else if(name.Equals("BackButton")){ // back button clicked
			
		}
	}
		
	
	public void downArrowClicked(){
		// Wraps from the last team to the first: with 5 teams, index 4 becomes 0.
		if((indexOfTeam1+1)>=arrayOfTeamLogo.Length)
				indexOfTeam1=0;
		else
			indexOfTeam1++;
		Debug.Log("idnex2"+indexOfTeam1);
		
		team1Logo.spriteName=arrayOfTeamLogo[indexOfTeam1%arrayOfTeamLogo.Length];
		GameConstants.mySelectedTeam=arrayOfTeamLogo[indexOfTeam1%arrayOfTeamLogo.Length];
		// The logo shrinks to zero and scales back to 1 over 0.05 s, a quick pop on each change.
		team1Logo.gameObject.transform.localScale=new Vector3(0,0,0);
		iTween.ScaleTo(team1Logo.gameObject, iTween.Hash("x",1 ,"y",1 ,"z",1 ,"Time",0.05f ));
		GameConstants.loadMySelectedTeam();
	
	}

	public void upArrowClicked(){
		// Wraps from the first team to the last: with 5 teams, index 0 becomes 4.
		if((indexOfTeam1-1)<0)
			indexOfTeam1=arrayOfTeamLogo.Length-1;
		else
			indexOfTeam1--;
			
		
		team1Logo.spriteName=arrayOfTeamLogo[indexOfTeam1%arrayOfTeamLogo.Length];
		GameConstants.mySelectedTeam=arrayOfTeamLogo[indexOfTeam1%arrayOfTeamLogo.Length];
		team1Logo.gameObject.transform.localScale=new Vector3(0,0,0);
		iTween.ScaleTo(team1Logo.gameObject, iTween.Hash("x",1 ,"y",1 ,"z",1 ,"Time",0.05f ,"EaseType","easeOutBounce"));
	}
	
	public void backButtonClicked(int backButton){
		
		// A pick that was not confirmed is dropped before going back.
		GameConstants.mySelectedTeam=prevSelectedTeam;
		// previousState chooses what to rebuild: the settings over the main menu, the main menu
		// alone, or the selection menu for any other state.
		if(MenuManager.previousState == MenuManager.MenuState.SETTING_MENU){// back when cliked from settings menu
			Instantiate(Resources.Load("SubMenus/SettingsMenu"));
			Instantiate(Resources.Load("Menus/MainMenu"));
		}else if(MenuManager.previousState == MenuManager.MenuState.MAIN_MENU){// back when cliked from main menu
			Instantiate(Resources.Load("Menus/MainMenu"));
		}else{// back when cliked from selection menu
			Instantiate(Resources.Load("Menus/SelectionMenu"));
		}
		Destroy(transform.root.gameObject);
			
	}
	
	public void nextButtonClicked(){
		
		// The team shown in the logo is taken as the choice.
		GameConstants.mySelectedTeam=team1Logo.spriteName;
		
		// A first pick is saved without a dialog, since there is no progress to lose.
		if(prevSelectedTeam==string.Empty){
		
			GameConstants.saveMySelectedTeam();
			GameAnalyticsManager.SendCustomEvent("teamSelectionMenu:firstTeam:"+GameConstants.mySelectedTeam);
			
			OpenSelectionMenu();


		}else if(!prevSelectedTeam.Equals(GameConstants.mySelectedTeam)){
		
				AlertDialogManager.AlertDialogConfirmButtonClicked+=AlertDialogConfirmButtonClicked;
				AlertDialogManager.AlertDialogCancelButtonClicked+=AlertDialogCancelButtonClicked;
				AlertDialogManager.descriptionText="Change your team to "+GameConstants.mySelectedTeam+"? Your knockout and tournament progress will be lost.";
				AlertDialogManager.enableCloseButton=true;
				Instantiate(Resources.Load("SubMenus/AlertDialog"));
				Debug.Log(" -------------- 2 --------------");
			
			
			
		}else {
		Debug.Log(" -------------- 3 --------------");
			OpenSelectionMenu();
		
		
		}
		}
	
	public void sliderFlagButtonClicked(GameObject flag){
		
		team1Logo.spriteName=flag.name;
		teamName.text=flag.name;
		GameConstants.mySelectedTeam=flag.name;
		// Keeps the arrow index in step with a slider pick, so the next arrow click moves on from
		// this team.
		indexOfTeam1=System.Array.IndexOf(arrayOfTeamLogo,flag.name);

	}
		
	
	private void AlertDialogConfirmButtonClicked(){
	
		GameConstants.saveMySelectedTeam();
		GameAnalyticsManager.SendCustomEvent("teamSelectionMenu:changeTeam:"+GameConstants.mySelectedTeam);
		
		// Both progress sets are reset, as the dialog text warns.
		GameConstants.KnockoutQuitAndResetStaticVariables();
		GameConstants.tournamentQuitAndResetStaticVariables();
		
		OpenSelectionMenu();

	}
	
	private void AlertDialogCancelButtonClicked(){
	
		GameConstants.mySelectedTeam=prevSelectedTeam;
		OpenSelectionMenu();
	
	}
	
	private void OpenSelectionMenu(){
	
		Instantiate(Resources.Load("Menus/SelectionMenu"));
		// The current state is stored as previousState before the switch to SELECTION_MENU, which
		// records the menu being left.
		MenuManager.previousState = MenuManager.state;
		MenuManager.state = MenuManager.MenuState.SELECTION_MENU;
		Destroy(transform.root.gameObject);

	
	}
	
	void OnDestroy() {
		Debug.Log("Removed From Listener");
		 AlertDialogManager.AlertDialogConfirmButtonClicked-=AlertDialogConfirmButtonClicked;
		AlertDialogManager.AlertDialogCancelButtonClicked-=AlertDialogCancelButtonClicked;
	 }
}
