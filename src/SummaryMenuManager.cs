/*
 * Shows the half-time or end-of-match summary screen. On Start it hides the mobile joystick,
 * copies team names, flags and match stats from static game state into labels, scales the
 * background in, and shows the content after two seconds. The half-time flag is decided once from
 * the game clock and then sets the title, the ad state change, the rate-us prompt, the analytics
 * events and what the continue button does. At half time play resumes in the same match; at the
 * end of the match the mode's end menu opens, or the main menu scene in training.
 */
using UnityEngine;

public class SummaryMenuManager : MonoBehaviour {
	

	public UILabel title,name_team1,name_team2,pass_team1,pass_team2,goals_team1,goals_team2,attacks_team1,attacks_team2;
	public UISprite flag_team1,flag_team2;
	
	public GameObject content;
	
	public GameObject background;
	
	/// <summary>
	/// Set in Start from gameTime below 70, so a clock of 45 gives true and 90 gives false; every
	/// later step reads it.
	/// </summary>
	private bool isHalfTime=false;
	
	private GameObject mobileJoystick;
	
	void Start ()
	{		
		// Kept so the same joystick can be shown again after half time; null when no object has
		// the tag.
		mobileJoystick=UnityEngine.GameObject.FindGameObjectWithTag("MobileJoystick");
		if(mobileJoystick!=null){
			mobileJoystick.SetActive(false);	
		}
	
		updateData();
		
		// ignoretimescale lets the scale-in run even while the game clock is paused.
		iTween.ScaleFrom(background, iTween.Hash("x",0,"y",0,"z",0,"Time",1, "ignoretimescale",true));
		content.SetActive(false);
		// The content stays hidden for two seconds while the background animates; showContent then
		// also decides on the rate prompt.
		Invoke("showContent", 2);
		
		isHalfTime=(InGameState_Script.gameTime<70);		
		
		if(isHalfTime){
			title.text="HALF TIME";
		}else{
			title.text="SUMMARY";
			
			// The ad controller is found through the "UI" tag and is switched to the game-over
			// state only at full time.
			if(UnityEngine.GameObject.FindGameObjectWithTag("UI")!=null){
				AdConstants.currentState=AdConstants.States.OnGameOver;
				UnityEngine.GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
			}
		}
		
		CallAnanalytics();
	}
	
private void updateData(){
	
	name_team1.text=GameConstants.mySelectedTeam;
	name_team2.text=ControllerScript.team2;
	
	flag_team1.spriteName=GameConstants.mySelectedTeam;
	flag_team2.spriteName=ControllerScript.team2;
	
	// Concatenating with an empty string turns each numeric stat into label text.
	pass_team1.text=""+GameStatsScript.ownTeamPasses;
	pass_team2.text=""+GameStatsScript.otherTeamPasses;
	
	goals_team1.text=""+GameStatsScript.ownTeamGoals;
	goals_team2.text=""+GameStatsScript.otherTeamGoals;

	attacks_team1.text=""+GameStatsScript.ownTeamAttacks;
	attacks_team2.text=""+GameStatsScript.otherTeamAttacks;
	
	}
	
private void showContent(){
	content.SetActive(true);	
	displayRateUsDialog();
}


public void continueButtonClicked(){
	
		// At half time, timeScale goes back to 1, the camera's game script sets up the second
		// half, this screen is removed and the joystick returns.
		if(isHalfTime){
			Time.timeScale=1;
			
			Camera.main.GetComponent<InGameState_Script>().setupGameAfterHalfTime();
			
			Destroy(gameObject.transform.root.gameObject);
			
			if(mobileJoystick!=null){
				mobileJoystick.SetActive(true);		
			}
		}else{
			
			Debug.Log("game mode is "+GameModeManager.mode);
			if(GameModeManager.mode==GameModeManager.GameMode.QUICK_MATCH){
				Instantiate(Resources.Load("SubMenus/MatchEndMenu_Quick"));
			}else if(GameModeManager.mode==GameModeManager.GameMode.KNOCKOUT)
			{
				Instantiate(Resources.Load("SubMenus/MatchEndMenu_Knockout"));
			}
			else if(GameModeManager.mode==GameModeManager.GameMode.TOURNAMENT){
				
				Instantiate(Resources.Load("SubMenus/MatchEndMenu_Tournament"));
			}
			else if(GameModeManager.mode==GameModeManager.GameMode.TRAINING){
				MenuManager.state = MenuManager.MenuState.MAIN_MENU;
				// Training loads the main menu scene instead of showing an end menu.
				Application.LoadLevel("MainMenuScene");
			}
			
			// Runs in every full-time mode, after the matching end menu has been created.
			Destroy(gameObject.transform.root.gameObject);

		}
}

private void displayRateUsDialog(){
	
		// Only at full time and after at least one played match. An even count, such as 2 or 4,
		// shows the rate dialog unless the user has already rated; an odd count only checks the
		// ads setting.
		if(ControllerScript.totalNumberOfMatchesPlayed()!=0 && !isHalfTime){
			
			if(ControllerScript.totalNumberOfMatchesPlayed()%2==0){
				
				if(!ControllerScript.hasUserRatedApp()){
				
					Instantiate(Resources.Load("SubMenus/RateUsDialog"));
			
				}


			}
			else{
				if(StoreItemsManagerScript.shouldDisplayAds()){
				}

			}
		
		
		}
	
	}
	
	private void CallAnanalytics(){
	
		// A first-time player finishing a first match gets events with the "firstimeplaying"
		// prefix, and any other first match uses the plain prefix. At half time only the mode is
		// sent; at full time userCompleteingMatchFirstTime is called and the result events follow.
		if(GameAnalyticsManager.isUserCompleteingMatchFirstTime() && GameAnalyticsManager.isUserPlayingFirstTime()){
		
			if(isHalfTime){
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:firstimeplaying:mode:"+GameModeManager.mode);
			}
			else{
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:firstimeplaying:firstMatchComplete");
				GameAnalyticsManager.userCompleteingMatchFirstTime();
			
				// A draw is checked first; otherwise the result depends on whether the winning
				// team equals the player's team.
				if(ControllerScript.matchDraw){
					GameAnalyticsManager.SendCustomEvent("firstMatchComplete:firstimeplaying:draw");
					GameAnalyticsManager.SendCustomEvent("firstMatchComplete:firstimeplaying:drawGoal:"+GameStatsScript.ownTeamGoals);
				
				}else if(ControllerScript.winningTeam.Equals(GameConstants.mySelectedTeam)){
				
					GameAnalyticsManager.SendCustomEvent("firstMatchComplete:firstimeplaying:win");
					GameAnalyticsManager.SendCustomEvent("firstMatchComplete:firstimeplaying:winGoal:"+GameStatsScript.ownTeamGoals);
					// Goal difference is own minus other for a win and other minus own for a loss,
					// so both come out positive: 3–1 sends winGoalDiff:2 and 1–3 sends
					// loseGoalDiff:2.
					GameAnalyticsManager.SendCustomEvent("firstMatchComplete:firstimeplaying:winGoalDiff:"+(GameStatsScript.ownTeamGoals - GameStatsScript.otherTeamGoals));
				
				}else{
				
					GameAnalyticsManager.SendCustomEvent("firstMatchComplete:firstimeplaying:lose");
					GameAnalyticsManager.SendCustomEvent("firstMatchComplete:firstimeplaying:loseGoal:"+GameStatsScript.ownTeamGoals);
					GameAnalyticsManager.SendCustomEvent("firstMatchComplete:firstimeplaying:loseGoalDiff:"+(GameStatsScript.otherTeamGoals - GameStatsScript.ownTeamGoals));
				
				}
				
			}
		}else if(GameAnalyticsManager.isUserCompleteingMatchFirstTime()){
		if(isHalfTime){
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:mode:"+GameModeManager.mode);
				}
				else{
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:firstMatchComplete");
				GameAnalyticsManager.userCompleteingMatchFirstTime();
			
			if(ControllerScript.matchDraw){
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:draw");
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:drawGoal:"+GameStatsScript.ownTeamGoals);
				
			}else if(ControllerScript.winningTeam.Equals(GameConstants.mySelectedTeam)){
				
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:win");
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:winGoal:"+GameStatsScript.ownTeamGoals);
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:winGoalDiff:"+(GameStatsScript.ownTeamGoals - GameStatsScript.otherTeamGoals));
				
			}else{
				
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:lose");
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:loseGoal:"+GameStatsScript.ownTeamGoals);
				GameAnalyticsManager.SendCustomEvent("firstMatchComplete:loseGoalDiff:"+(GameStatsScript.otherTeamGoals - GameStatsScript.ownTeamGoals));
				
			}
			
		}
		}
	}
}
