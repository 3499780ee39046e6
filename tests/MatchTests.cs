/*
 * Plays whole matches frame by frame through Engine. Each test starts from the shared GameTest
 * set-up and StartMatch, then steers play by clicking named buttons, touching buttons, setting
 * input axes and keys, or placing players and the ball by hand. Helpers hand the ball to a player,
 * roll it loose, or step frames until a condition holds, and fail with the current game state when
 * it never does. To reach half time or full time without playing them out, tests write gameTime
 * and the scores directly, then check labels, saved preferences and achievements.
 */
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
	/// <summary>
	/// The match state script on the main camera. Start sets it, and tests that reload the scene
	/// set it again so that state checks read the current match.
	/// </summary>
	InGameState_Script game;

	/// <summary>
	/// Looked up by tag on every use rather than kept, so it follows the ball of whatever scene is
	/// loaded.
	/// </summary>
	static Sphere Ball { get { return GameObject.FindGameObjectWithTag("Ball").GetComponent<Sphere>(); } }
	static Player_Script Player(string name) { return Find(name).GetComponent<Player_Script>(); }

	/// <summary>
	/// StartMatch saves BRA as the player's team and, since no opponent is passed, plays against
	/// its default opponent.
	/// </summary>
	void Start(GameModeManager.GameMode mode = GameModeManager.GameMode.QUICK_MATCH)
	{
		game = StartMatch(mode);
	}

	// The kick-off taken and a second of open play, so that every player can be chosen.
	void KickOff()
	{
		// A pass takes the kick-off, so every test that calls this begins with one own-team pass
		// already counted, as the passes asserts below rely on.
		Click("PassButton");
		// Sixty frames let the game leave its kick-off states. The assert makes any later test
		// fail here, rather than further on, if open play is not reached.
		Frames(60);
		Assert.Equal(InGameState_Script.InGameState.NONE, game.state);
	}

	// Hands the ball to a player where he stands, facing the given point.
	static Player_Script GiveBall(string name, Vector3 place, Vector3 facing)
	{
		Player_Script player = Player(name);
		player.transform.position = place;
		player.transform.LookAt(facing);
		// The state depends on the side. A team-1 player becomes the controlled one, and anyone
		// else is put in the opponent attack state.
		player.state = player.tag == "PlayerTeam1" ? Player_Script.Player_State.CONTROLLING : Player_Script.Player_State.OPONENT_ATTACK;
		Ball.owner = player.gameObject;
		// Only team-1 players are made the input player, the one that button presses act on.
		if (player.tag == "PlayerTeam1") Ball.inputPlayer = player.gameObject;
		// One frame lets the game take up the new owner before the caller acts.
		Frames(1);
		return player;
	}

	// The ball rolls loose from where it is put, last touched by the given player.
	void Roll(string toucher, Vector3 from, Vector3 velocity)
	{
		// Owning the ball for one frame and then letting go records this player as the last to
		// touch it. This decides who restarts play once the ball goes out: a corner for team 1
		// after an opponent, or a goal kick after Player2.
		Ball.owner = Find(toucher);
		Frames(1);
		Ball.owner = null;
		Ball.transform.position = from;
		Ball.GetComponent<Rigidbody>().velocity = velocity;
	}

	void FramesUntil(System.Func<bool> done, int most = 1200)
	{
		// Checks done before each frame and stops as soon as it holds. For example, with most 120
		// and the condition met after frame 50, only 50 frames run.
		for (int i = 0; i < most && !done(); i++) Engine.Frame();
		// Checked once more so that a condition met on the very last frame still passes. The
		// message gives the game state to show where play stalled.
		Assert.True(done(), "not reached in " + most + " frames; state " + game.state);
	}

	[Fact]
	public void QuickMatchFromTheMenusKicksOffAndPlays()
	{
		// Saved before the menu scene is reloaded so that Play goes to the mode selection rather
		// than the team selection.
		GameConstants.mySelectedTeam = "BRA";
		GameConstants.saveMySelectedTeam();
		Application.LoadLevel("MainMenuScene");
		Frames(2);
		// The buttons in the order the menus appear: mode, stadium, continent, then the GER flag
		// as opponent.
		foreach (string button in new[] { "PlayButton", "QuickMatchButton", "Stadium1Button", "NextButton", "Continent1Button", "GER" }) Click(button);
		Frames(3);
		game = Camera.main.GetComponent<InGameState_Script>();
		Assert.Equal("0 - 0", Text("Score"));
		// Right after loading, Player1 waits as the kick-off taker and already owns the ball.
		Assert.Equal(Player_Script.Player_State.KICK_OFFER, Player("Player1").state);
		Assert.Equal(Player("Player1").gameObject, Ball.owner);
		Frames(30);
		Assert.Equal(InGameState_Script.InGameState.PREPARE_TO_KICK_OFF, game.state);
		KickOff();
		Assert.Equal(1, GameStatsScript.ownTeamPasses);
		// Oponent1 waits instead of chasing because GameTest sets oppenentPlayerWaitingToStoleBall
		// to true.
		Assert.Equal(Player_Script.Player_State.WAITING_TO_STOLE_BALL, Player("Oponent1").state);
		Assert.True(InGameState_Script.gameTime > 0);
	}

	[Fact]
	public void StickMovesTheControlledPlayer()
	{
		Start();
		KickOff();
		// Player3 at x 10, z -10, facing +z.
		Player_Script player = GiveBall("Player3", new Vector3(10, 0.22f, -10), new Vector3(10, 0.22f, 0));
		// Stick full right, along +x. After 30 frames he must be past x 11 and still own the ball,
		// with the ball on his +x side, ahead of him.
		Input.SetAxes(1, 0);
		Frames(30);
		Assert.True(player.transform.position.x > 11);
		Assert.Equal(player.gameObject, Ball.owner);
		Assert.True(Ball.transform.position.x > player.transform.position.x);
		Player_Script mate = Player("Player5");
		// The facing point is toBall turned a right angle about the y axis. For example, toBall
		// (4, 0, 3) gives (3, 0, -4), whose dot product with (4, 0, 3) is 0, so Player5 starts
		// side-on to the ball.
		Vector3 toBall = Ball.transform.position - mate.initialPosition;
		mate.transform.position = mate.initialPosition;
		mate.transform.LookAt(mate.initialPosition + new Vector3(toBall.z, 0, -toBall.x));
		mate.state = Player_Script.Player_State.MOVE_AUTOMATIC;
		Frames(10);
		Vector3 seen = mate.transform.InverseTransformPoint(Ball.transform.position);
		// In his local frame the ball's forward z must be over twice its sideways x, within about
		// 27 degrees of straight ahead. Ten frames of automatic movement must turn him that far
		// toward the ball.
		Assert.True(seen.z > 2 * Mathf.Abs(seen.x), "the ball is not ahead of " + mate.name + ": " + seen);
	}

	[Fact]
	public void PassGoesToAMateAheadWhoTakesControl()
	{
		Start();
		KickOff();
		// Player3 faces -x along z -15, so the test expects the mate ahead of him there, Player4,
		// to be chosen.
		GiveBall("Player3", new Vector3(10, 0.22f, -15), new Vector3(-10, 0.22f, -15));
		Click("PassButton");
		Frames(20);
		// The kick-off pass plus this one.
		Assert.Equal(2, GameStatsScript.ownTeamPasses);
		Assert.Null(Ball.owner);
		Assert.Contains("sound: pass", log.ToString());
		// Player4 must both receive the ball and become the input player, so control passes to the
		// receiver.
		FramesUntil(() => Ball.owner == Find("Player4"));
		Assert.Equal(Find("Player4"), Ball.inputPlayer);
	}

	[Fact]
	public void ShotIntoTheGoalCountsOnTheScoreAndTheConcedingSideKicksOff()
	{
		Start();
		KickOff();
		// Player1 stands at x -3.5, z 40 and faces across to x 3.5, z 50 at the opponent's end, so
		// a straight shot reaches the goal.
		GiveBall("Player1", new Vector3(-3.5f, 0.22f, 40), new Vector3(3.5f, 0.22f, 50));
		Click("ShootButton");
		FramesUntil(() => game.state == InGameState_Script.InGameState.GOAL, 120);
		Assert.Contains("sound: kick", log.ToString());
		// One more frame before the score label is read.
		Frames(1);
		Assert.Equal("1 - 0", Text("Score"));
		Assert.Equal(1, GameStatsScript.ownTeamGoals);
		Assert.Equal("GOAL", Text("Notification"));
		// Any one of three goal sounds may play.
		Assert.Matches("sound: goal[123]", log.ToString());
		FramesUntil(() => game.state == InGameState_Script.InGameState.KICK_OFF, 300);
		// After the goal, the opponent, as the side that conceded, takes the kick-off.
		Assert.Equal("OponentTeam", Ball.owner.tag);
		Assert.False(game.scoredbylocal);
	}

	[Fact]
	public void ComputerChasesTacklesAndAttacks()
	{
		// Turned off so that opponents go after the ball at once instead of waiting.
		GameDifficultyParameters.oppenentPlayerWaitingToStoleBall = false;
		Start();
		KickOff();
		GiveBall("Player3", new Vector3(0, 0.22f, 5), new Vector3(0, 0.22f, 10));
		Frames(2);
		Assert.Contains(GameObject.FindGameObjectsWithTag("OponentTeam"), o => o.GetComponent<Player_Script>().state == Player_Script.Player_State.STOLE_BALL);
		// The implicit bool of a Unity object checks that there is an owner before its tag is
		// read.
		FramesUntil(() => Ball.owner && Ball.owner.tag == "OponentTeam", 600);
		Player_Script attacker = Ball.owner.GetComponent<Player_Script>();
		// The new holder is put at z -30 facing -z toward z -50, so he has room to attack.
		attacker.transform.position = new Vector3(0, 0.22f, -30);
		attacker.transform.LookAt(new Vector3(0, 0.22f, -50));
		// Either an opponent attack or an opponent pass counts, and then the ball must leave his
		// feet.
		FramesUntil(() => GameStatsScript.otherTeamAttacks > 0 || GameStatsScript.otherTeamPasses > 0, 600);
		FramesUntil(() => Ball.owner == null, 120);
	}

	[Fact]
	public void TackleAndSnatch()
	{
		Start();
		KickOff();
		Frames(360);
		GiveBall("Oponent2", new Vector3(0, 0.22f, 0), new Vector3(0, 0.22f, -50));
		Player_Script defender = Player("Player1");
		// Player1 stands three units behind Oponent2 on the path he faces and is made the
		// controlled player by hand.
		defender.transform.position = new Vector3(0, 0.22f, -3);
		Ball.inputPlayer = defender.gameObject;
		defender.state = Player_Script.Player_State.CONTROLLING;
		// Pass pressed without the ball is a tackle, and the state changes on the same frame.
		Click("PassButton");
		Assert.Equal(Player_Script.Player_State.TACKLE, defender.state);
		Assert.Contains("sound: tackle", log.ToString());
		GiveBall("Oponent2", new Vector3(5, 0.22f, -5), new Vector3(5, 0.22f, -50));
		Ball.inputPlayer = defender.gameObject;
		defender.state = Player_Script.Player_State.CONTROLLING;
		Click("SnatchButton");
		// The first snatch leaves the counter at 2, as the countdown test below also shows.
		Assert.Equal("2", Text("SnatchCount"));
		FramesUntil(() => Ball.owner == defender.gameObject, 300);
	}

	// With the stick held up all along and the player's team run far past the line, as a player may.
	[Fact]
	public void ThrowInCornerAndGoalKickRestartPlay()
	{
		Start();
		KickOff();
		// Stick up along +z for the whole test.
		Input.SetAxes(0, 1);
		// Moved 200 units along z, out past the far line.
		foreach (GameObject mate in GameObject.FindGameObjectsWithTag("PlayerTeam1")) mate.transform.position += new Vector3(0, 0, 200);
		// At x 29 and moving +x at 10, the ball crosses the side line. An opponent touched it
		// last, so team 1 throws in.
		Roll("Oponent3", new Vector3(29, 0.25f, 10), new Vector3(10, 0, 0));
		FramesUntil(() => game.state == InGameState_Script.InGameState.THROW_IN_DOING);
		Assert.Equal("PlayerTeam1", game.candidateToThrowIn.tag);
		Assert.Equal(Player_Script.Player_State.THROW_IN, game.candidateToThrowIn.GetComponent<Player_Script>().state);
		// Thirty frames later the throw is still waiting, so it is taken only when the player
		// presses a button.
		Frames(30);
		Assert.Equal(InGameState_Script.InGameState.THROW_IN_DOING, game.state);
		// Pass takes the throw, and play resumes on that frame.
		Click("PassButton");
		Assert.Equal(InGameState_Script.InGameState.NONE, game.state);

		// At z 49 moving +z past the goal line, last touched by an opponent, which gives team 1
		// its first corner.
		Roll("Oponent4", new Vector3(10, 0.25f, 49), new Vector3(0, 0, 10));
		FramesUntil(() => game.state == InGameState_Script.InGameState.CORNER_DOING);
		Assert.Equal(1, GameStatsScript.ownTeamCorner);
		Click("ShootButton");
		Assert.Equal(InGameState_Script.InGameState.NONE, game.state);

		// Same line, but last touched by Player2, so the opponent keeper gets a goal kick within
		// 30 frames.
		Roll("Player2", new Vector3(-10, 0.25f, 49), new Vector3(0, 0, 10));
		FramesUntil(() => game.state == InGameState_Script.InGameState.GOAL_KICK, 30);
		Assert.Equal(Find("GoalKeeper_Oponent"), game.goalKeeper);
		GiveBall("Player1", Ball.transform.position, new Vector3(0, 0.22f, 100));
		// Play must return to NONE within 600 frames. Thirty frames on, the ball must be below z
		// 40, away from the line near z 49.
		FramesUntil(() => game.state == InGameState_Script.InGameState.NONE, 600);
		Frames(30);
		Assert.True(Ball.transform.position.z < 40);
	}

	[Fact]
	public void KeeperCatchesRestartsAndGoesBackToHisArea()
	{
		Start();
		KickOff();
		// Rolled at 8 units a second along +z from z 44 toward the opponent goal, slowly enough
		// for the keeper to hold it.
		Roll("Player3", new Vector3(0, 0.25f, 44), new Vector3(0, 0, 8));
		FramesUntil(() => Ball.isGoalKeeperHoldingBall, 120);
		GoalKeeper_Script keeper = Find("GoalKeeper_Oponent").GetComponent<GoalKeeper_Script>();
		Assert.Equal(keeper.gameObject, Ball.owner);
		FramesUntil(() => Ball.owner == null, 120);
		// The keeper lets go within 120 frames and sends the ball toward -z, back up the pitch.
		Assert.True(Ball.GetComponent<Rigidbody>().velocity.z < 0);
		keeper.transform.position = new Vector3(0, 0.22f, 30);
		Frames(2);
		// Moved out to z 30, the keeper starts back to his place within two frames.
		Assert.Equal(GoalKeeper_Script.GoalKeeper_State.GO_ORIGIN, keeper.state);
		FramesUntil(() => keeper.state == GoalKeeper_Script.GoalKeeper_State.RESTING, 600);
		// Resting past z 48 shows he has reached his own area again.
		Assert.True(keeper.transform.position.z > 48);
	}

	[Fact]
	public void SprintBarFillsWhileHeldAndDrainsAfter()
	{
		Start();
		// A stationary touch stays held across the frames until the Ended touch below.
		Engine.Touch("SprintButton", TouchPhase.Stationary);
		Frames(60);
		Assert.True(ControllerScript.sprintEnabled);
		float held = Find("SprintSlider").GetComponent<UISlider>().value;
		// While sprinting, the bar stands between 0.6 and 0.8. After release it must rise above
		// that, so the slider falls during a sprint and climbs back afterwards.
		Assert.InRange(held, 0.6f, 0.8f);
		Engine.Touch("SprintButton", TouchPhase.Ended);
		Frames(30);
		Assert.False(ControllerScript.sprintEnabled);
		Assert.True(Find("SprintSlider").GetComponent<UISlider>().value > held);
	}

	[Fact]
	public void GoldenShoeAsksForUnlimitedEnergyUntilItIsOwned()
	{
		Start();
		Click("GoldenShoeButton");
		Assert.NotNull(Find("UnlimitedEnergyDialog(Clone)"));
		Frames(40);
		// With the item not owned, the dialog stops time, and 40 frames later it is still stopped.
		Assert.Equal(0, Time.timeScale);
		Click("CloseDialogButton");
		Assert.Null(Find("UnlimitedEnergyDialog(Clone)"));
		Assert.Equal(1, Time.timeScale);
		// Once the item is owned, the same button switches the sprint button to the golden sprite.
		StoreItemsManagerScript.unlockUnlimitedEnergy();
		Click("GoldenShoeButton");
		Assert.Equal("goldenButton", Sprite("SprintButton"));
		Engine.Touch("SprintButton", TouchPhase.Stationary);
		Frames(60);
		Assert.True(ControllerScript.sprintEnabled);
		// With the golden shoe on, 60 frames of sprint leave the bar full, unlike the plain
		// sprint.
		Assert.Equal(1, Find("SprintSlider").GetComponent<UISlider>().value);
		// Pressed again, the golden shoe turns off and shows its normal sprite.
		Click("GoldenShoeButton");
		Assert.Equal("goldenShoeNormal", Sprite("GoldenShoeButton"));
	}

	[Fact]
	public void PerfectSnatchesRunOutThenTheDialogUnlessUnlocked()
	{
		Start();
		KickOff();
		GiveBall("Oponent2", new Vector3(0, 0.22f, 0), new Vector3(0, 0.22f, -50));
		// Three snatches count down from 2 to 0.
		for (int left = 2; left >= 0; left--)
		{
			Click("SnatchButton");
			Assert.Equal("" + left, Text("SnatchCount"));
		}
		// A fourth snatch with none left opens the purchase dialog.
		Click("SnatchButton");
		Assert.NotNull(Find("PerfectSnatchDialog(Clone)"));
		// With the unlock flag saved, the reloaded match shows no counter, and a snatch neither
		// opens the dialog nor adds to the count.
		PlayerPrefs.SetInt("perfectSnatchUnlocked", 1);
		ControllerScript.LoadGamePlayScene();
		Frames(3);
		Assert.Null(Find("SnatchCount"));
		Click("SnatchButton");
		Assert.Equal(0, StoreItemsManagerScript.perfectSnatchAvailableCount);
		Assert.Null(Find("PerfectSnatchDialog(Clone)"));
	}

	[Fact]
	public void KeyAAndTheTouchButtonsKickAndSprint()
	{
		Start();
		KickOff();
		Player_Script player = GiveBall("Player3", new Vector3(10, 0.22f, -10), new Vector3(10, 0.22f, 0));
		// Key a is held for two frames, then released.
		Input.SetKey("a", true);
		Frames(2);
		Input.SetKey("a", false);
		Assert.Equal(Player_Script.Player_State.SHOOTING, player.state);
		player = GiveBall("Player4", new Vector3(-10, 0.22f, -10), new Vector3(-10, 0.22f, 0));
		// Cleared so that the second shot must come from the touch button.
		ControllerScript.playerKickEnabled = false;
		Engine.Touch("ShootTouchButton", TouchPhase.Ended);
		Frames(2);
		Assert.Equal(Player_Script.Player_State.SHOOTING, player.state);
		Engine.Touch("SprintTouchButton", TouchPhase.Stationary);
		Frames(1);
		Assert.True(ControllerScript.sprintEnabled);
		// Touching shoot while the sprint touch is held must not end the sprint.
		Engine.Touch("ShootTouchButton", TouchPhase.Stationary);
		Frames(1);
		Assert.True(ControllerScript.sprintEnabled);
	}

	[Fact]
	public void PauseResumesTogglesMusicAndRestarts()
	{
		Start();
		Click("PauseButton");
		Assert.Equal(0, Time.timeScale);
		// Pausing hides the joystick, and resuming brings it back.
		Assert.Null(Find("MobileJoystick"));
		Assert.Contains("ads: OnPause", log.ToString());
		Click("PauseMusicButton");
		Assert.False(ControllerScript.isSoundOn());
		Assert.Contains("sound: stop CrowdSound", log.ToString());
		Click("ResumeButton");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Find("MobileJoystick"));
		Click("PauseButton");
		// Restart from pause reloads the match, resets timeScale to 1 and begins again before the
		// kick-off. The script is read afresh from the camera because of the reload.
		Click("RestartButton");
		Frames(3);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(InGameState_Script.InGameState.PREPARE_TO_KICK_OFF, Camera.main.GetComponent<InGameState_Script>().state);
	}

	[Fact]
	public void EndingTheMatchGoesToTheMainMenuAndKeepsKnockoutProgress()
	{
		Start();
		// Entering a match stops the menu music.
		Assert.Contains("sound: stop MenuMusic", log.ToString());
		Click("PauseButton");
		Click("EndMatchButton");
		Frames(1);
		Assert.NotNull(Find("MainMenu(Clone)"));
		Assert.Equal(1, Time.timeScale);
		// The search starts at the stop entry, so the play entry found must come after it.
		Assert.Contains("sound: play MenuMusic", log.ToString().Substring(log.ToString().IndexOf("sound: stop MenuMusic")));
		GameConstants.knockoutMatchNumber = 2;
		// With knockout match 2 reached, ending the match early must keep 2 in the saved
		// preferences.
		Start(GameModeManager.GameMode.KNOCKOUT);
		Click("PauseButton");
		Click("EndMatchButton");
		Frames(1);
		Assert.Equal(2, PlayerPrefs.GetInt("knockoutMatchNumber", 0));
		Assert.NotNull(Find("MainMenu(Clone)"));
	}

	[Fact]
	public void HalfTimeWalkOffSummaryAndSecondHalf()
	{
		Start();
		KickOff();
		// Set just under 45, gameTime reaches the break within ten frames, and the players start
		// walking off.
		InGameState_Script.gameTime = 44.99f;
		Frames(10);
		Assert.Equal(InGameState_Script.InGameState.BREAK_TIME, game.state);
		Assert.Equal(Player_Script.Player_State.WALK_OUT_GROUND, Player("Oponent5").state);
		Ball.transform.position = Player("Oponent5").transform.position;
		Assert.Contains("sound: whistle", log.ToString());
		// The summary appears only after the walk-off, so this allows up to 3000 frames.
		FramesUntil(() => Find("SummaryMenu(Clone)"), 3000);
		Frames(1);
		Assert.Null(Find("btnSkip"));
		Assert.Equal("HALF TIME", Text("Title"));
		Frames(130);
		// After 130 frames the figures are filled in. One pass, the kick-off, is counted.
		Assert.Equal("1", Text("PassesTeam1"));
		Assert.Equal("BRA", Text("NameTeam1"));
		Click("ContinueButton");
		Assert.Null(Find("SummaryMenu(Clone)"));
		Frames(1);
		Assert.Equal("OponentTeam", Ball.owner.tag);
		// Continue starts the second half with the opponent kicking off and the clock at 45.
		Assert.InRange(InGameState_Script.gameTime, 45, 45.1f);
	}

	[Fact]
	public void SkippingTheWalkOffAndStartingTheSecondHalfOnce()
	{
		Start();
		KickOff();
		InGameState_Script.gameTime = 44.99f;
		Frames(10);
		// Skipping ends the walk-off animation at once.
		Click("btnSkip");
		Assert.False(GameConstants.isHalfTimeAnimationRunning);
		Frames(130);
		Click("StartSecondHalfButton");
		Frames(1);
		Assert.InRange(InGameState_Script.gameTime, 45, 45.1f);
		Assert.Equal("OponentTeam", Ball.owner.tag);
		Frames(5);
		// Set just under 90, the clock ends the match within ten frames.
		InGameState_Script.gameTime = 89.99f;
		Frames(10);
		Assert.Equal(InGameState_Script.InGameState.END_MATCH, game.state);
	}

	// Plays the last second of a match with the given score, then opens the summary's content.
	void FullTime(int local, int visiting)
	{
		KickOff();
		// The scores are written straight into the match.
		game.score_local = local;
		game.score_visiting = visiting;
		InGameState_Script.gameTime = 44.99f;
		Frames(10);
		// Called directly after the half-time jump, this starts the second half without going
		// through the summary's buttons.
		game.setupGameAfterHalfTime();
		KickOff();
		InGameState_Script.gameTime = 89.99f;
		Frames(10);
		Assert.Equal("SUMMARY", Text("Title"));
		// 130 frames let the summary fill in its figures, as at half time.
		Frames(130);
	}

	[Fact]
	public void FullTimeRecordsTheMatchAndTheQuickMenuPaysTheWinner()
	{
		Start();
		FullTime(2, 0);
		// A 2-0 win counts as one match played and one won, with BRA saved as winner.
		Assert.Equal(1, ControllerScript.totalNumberOfMatchesPlayed());
		Assert.Equal(1, ControllerScript.totalNumberOfMatchesWon());
		Assert.Equal("BRA", ControllerScript.winningTeam);
		Assert.Null(Find("RateUsDialog(Clone)"));
		Click("ContinueButton");
		Frames(100);
		// A quick-match win pays 100 coins, against 200 for the knockout win below.
		Assert.Equal("100", Text("CoinsEarned"));
		Assert.Equal(100, GameConstants.getCoins());
		Assert.Equal("2 - 0", Text("Goals"));
		Assert.Equal("BRA", Sprite("WonLogo"));
		Assert.Equal("GER", Sprite("LostLogo"));
		Assert.Null(Find("MatchDraw"));
		// The result screen stops time.
		Assert.Equal(0, Time.timeScale);
		Click("RestartButton");
		Frames(3);
		game = Camera.main.GetComponent<InGameState_Script>();
		// A 7-7 draw brings the rate-us dialog, this time with two matches played, and unlocks the
		// draw and seven-goal achievements but not the ten-goal one.
		FullTime(7, 7);
		Assert.NotNull(Find("RateUsDialog(Clone)"));
		Assert.True(AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.DRAWAMATCH));
		Assert.True(AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.MAKE7GOALS));
		Assert.False(AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.MAKE10GOALS));
		Assert.NotNull(Find("AchievementDialog(Clone)"));
		Click("RateNowButton");
		Click("ContinueButton");
		Assert.NotNull(Find("MatchDraw"));
		Assert.Null(Find("WonOrLost"));
		Click("QuitButton");
		Frames(1);
		Assert.NotNull(Find("MainMenu(Clone)"));
	}

	[Fact]
	public void FiveWinsInARowCountFromTheLastDrawOrLoss()
	{
		// Four wins are recorded before any match is played. The 0-1 loss then breaks the run, so
		// the 1-0 win after it is only the first of a new run, and four more wins make five and
		// unlock the achievement.
		for (int win = 0; win < 4; win++) ControllerScript.recordAMatchWon();
		Start();
		FullTime(0, 1);
		Start();
		FullTime(1, 0);
		Assert.False(AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.WIN5CONTINOUSMATHCES));
		for (int win = 0; win < 4; win++) ControllerScript.recordAMatchWon();
		Assert.True(AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.WIN5CONTINOUSMATHCES));
	}

	[Fact]
	public void KnockoutWinSavesTheNextMatchAndTheFinalIsVictory()
	{
		// The bracket's opponents in order. Match number 0 is the first.
		GameConstants.knockoutPlayingTeams.AddRange(new[] { "GER", "ITA", "ESP", "MEX" });
		Start(GameModeManager.GameMode.KNOCKOUT);
		FullTime(3, 1);
		Click("ContinueButton");
		Frames(100);
		// A 3-1 knockout win pays 200 coins and two stars.
		Assert.Equal("200", Text("CoinsEarned"));
		Assert.Equal("2_star", Sprite("Stars"));
		Assert.Equal("ROUND OF 16", Text("MenuTitle"));
		// The next match number, 1, is saved, and the next match is against ITA, the second team.
		Assert.Equal(1, PlayerPrefs.GetInt("knockoutMatchNumber", 0));
		Click("NextMatchButton");
		Frames(1);
		Assert.Equal("ITA", Text("Team2Name"));
		// Number 3 is the last match. Winning it shows the victory menu, unlocks the achievement
		// and sets the number back to 0.
		GameConstants.knockoutMatchNumber = 3;
		Start(GameModeManager.GameMode.KNOCKOUT);
		FullTime(1, 0);
		Click("ContinueButton");
		Assert.NotNull(Find("VictoryMenu(Clone)"));
		Assert.True(AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.WINKNOCKOUT));
		Assert.Equal(0, GameConstants.knockoutMatchNumber);
	}

	[Fact]
	public void KnockoutLossKnocksOutAndResets()
	{
		GameConstants.knockoutPlayingTeams.AddRange(new[] { "GER", "ITA", "ESP", "MEX" });
		// Losing from match 1 knocks the player out with no next match.
		GameConstants.knockoutMatchNumber = 1;
		Start(GameModeManager.GameMode.KNOCKOUT);
		FullTime(0, 1);
		Click("ContinueButton");
		Frames(1);
		Assert.Equal("Oops.. Knocked Out.", Text("Message"));
		Assert.Null(Find("NextMatchButton"));
		Frames(130);
		Assert.Null(Find("Toast(Clone)"));
		Click("QuitButton");
		Frames(1);
		// The default of -1 makes the check fail if the key was never written. The reset must save
		// 0.
		Assert.Equal(0, PlayerPrefs.GetInt("knockoutMatchNumber", -1));
	}

	[Fact]
	public void TournamentEndShowsTheLogosAndQuits()
	{
		// A tournament with only the player's team in it.
		GameConstants.tournamentPlayingTeams.Add(new tournamentTeam { name = "BRA" });
		Start(GameModeManager.GameMode.TOURNAMENT);
		FullTime(0, 2);
		Click("ContinueButton");
		// After the 0-2 loss, the winner's logo is the opponent's.
		Assert.Equal("GER", Sprite("WonLogo"));
		Assert.Equal(0, Find("TournamentSubTitle").GetComponent<UISprite>().alpha);
		Click("QuitButton");
		Frames(1);
		Assert.NotNull(Find("MainMenu(Clone)"));
		// Quitting clears the tournament teams.
		Assert.Empty(GameConstants.tournamentPlayingTeams);
	}

	[Fact]
	public void TrainingHidesTheScoresAndEndsInTheMainMenu()
	{
		Start(GameModeManager.GameMode.TRAINING);
		// Training has no score label but keeps the pass button, and its end leads back to the
		// main menu.
		Assert.Null(Find("Score"));
		Assert.NotNull(Find("PassButton"));
		FullTime(0, 0);
		Click("ContinueButton");
		Frames(1);
		Assert.NotNull(Find("MainMenu(Clone)"));
	}

	[Fact]
	public void SoundsFollowTheSoundSetting()
	{
		// Sound is turned off before the match starts, so neither the kick sound nor the crowd
		// plays.
		ControllerScript.toggleSoundOnOff(false);
		Start();
		KickOff();
		GiveBall("Player3", new Vector3(10, 0.22f, -10), new Vector3(10, 0.22f, 0));
		Click("ShootButton");
		Frames(30);
		Assert.DoesNotContain("sound: kick", log.ToString());
		Assert.DoesNotContain("sound: play CrowdSound", log.ToString());
		Click("PauseButton");
		// Turning music on from the pause menu starts the crowd sound.
		Click("PauseMusicButton");
		Assert.Contains("sound: play CrowdSound", log.ToString());
	}
}
