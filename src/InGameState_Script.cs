/*
 * Referees a match frame by frame. Update runs a state machine through kick-off, open play, goals,
 * throw-ins, corners, goal kicks, half time and full time, while runClock advances the match
 * minutes. Players and keepers are found by tag at Start; set pieces pin the ball with placeBall,
 * and each Player_Script and GoalKeeper_Script gets its task through its state field. Goals and
 * corners go to GameStatsScript, and at full time the result, win streak and achievements are
 * stored before the summary menu loads.
 */
using UnityEngine;

public class InGameState_Script : MonoBehaviour
{
	public enum InGameState
	{
		NONE,
		PREPARE_TO_KICK_OFF,
		KICK_OFF,
		GOAL,
		THROW_IN_CHASING,
		THROW_IN_DOING,
		CORNER_CHASING,
		CORNER_DOING,
		GOAL_KICK,
		GOAL_KICK_RUNNING,
		GOAL_KICK_KICKING,
		BREAK_TIME,
		END_MATCH
	};

	public InGameState state = InGameState.PREPARE_TO_KICK_OFF;

	public int score_local = 0;
	public int score_visiting = 0;
	public bool scoredbylocal = false;
	public bool scoredbyvisiting = false;

	/// <summary>
	/// The taker of the current throw-in or corner, set by startSetPiece.
	/// </summary>
	public GameObject candidateToThrowIn;
	/// <summary>
	/// The keeper taking the current goal kick, set by goalKick.
	/// </summary>
	public GameObject goalKeeper;
	public Transform center;

	// match minutes: 45 at half time, 90 at full time
	public static float gameTime = 0;

	public Sphere sphere;
	public HudButtonListener hud;
	public GameObject btnSkip;
	public GameObject groundEntryGatePosition;

	// the pitch: side lines at x, goal lines at z; the player's team attacks +z
	public float fieldHalfWidth = 30;
	public float fieldHalfLength = 50;
	public float goalHalfWidth = 4;
	public float crossbarHeight = 2.5f;

	/// <summary>
	/// allPlayers holds the local outfield players followed by the opponents; the keepers are kept
	/// apart and are not in it.
	/// </summary>
	private GameObject[] players, oponents, allPlayers;
	private GameObject localKeeper, visitingKeeper;
	/// <summary>
	/// The player holding the ball at kick-off; play starts once the ball leaves him.
	/// </summary>
	private GameObject kicker;
	/// <summary>
	/// The last object to own the ball, used by checkBallOut to tell which side put it out; a
	/// keeper counts, and a loose ball keeps the previous value.
	/// </summary>
	private GameObject lastTouch;
	private Vector3 setPieceSpot;
	private bool kickOffByLocal = true;
	/// <summary>
	/// True from kickOff until the next Update places everyone, so the placement runs once per
	/// kick-off.
	/// </summary>
	private bool kickOffPending = true;
	private bool secondHalf = false;
	private bool firstKickOff = true;
	private float timer = 0;
	/// <summary>
	/// Seconds the opponents still hold back after the first kick-off; zero or less when they are
	/// not waiting.
	/// </summary>
	private float waitingToStealBall = 0;

	void Start ()
	{
		players = GameObject.FindGameObjectsWithTag ("PlayerTeam1");
		oponents = GameObject.FindGameObjectsWithTag ("OponentTeam");
		allPlayers = new GameObject[players.Length + oponents.Length];
		players.CopyTo (allPlayers, 0);
		oponents.CopyTo (allPlayers, players.Length);
		localKeeper = GameObject.FindGameObjectWithTag ("GoalKeeper");
		visitingKeeper = GameObject.FindGameObjectWithTag ("GoalKeeper_Oponent");

		// in a match only the crowd plays
		MenuMusicController.instance.stop ();
		GameStatsScript.resetStatsData ();
		// gameTime is static, so it is zeroed here or it would carry over from the last match.
		gameTime = 0;
		GameConstants.isHalfTimeAnimationRunning = false;
		kickOff (true);
	}

	void Update ()
	{
		// Runs before the state logic, so lastTouch already includes this frame's owner when
		// checkBallOut reads it.
		if (sphere.owner) {
			lastTouch = sphere.owner;
		}
		runClock ();

		switch (state) {
		case InGameState.PREPARE_TO_KICK_OFF:
			// the players have taken their places by the first frame
			if (kickOffPending) {
				kickOffPending = false;
				setTeamsInitialPosition (kickOffByLocal);
			}
			break;

		case InGameState.KICK_OFF:
			// Any change of owner, including the ball going loose after the kick, ends the
			// kick-off.
			if (sphere.owner != kicker) {
				startPlay ();
			}
			break;

		case InGameState.NONE:
			// Only open play checks the ball against the lines.
			opponentsPlay ();
			checkBallOut ();
			break;

		case InGameState.GOAL:
			timer -= Time.deltaTime;
			// After the three seconds set by goal, the side stored in kickOffByLocal kicks off.
			if (timer <= 0) {
				kickOff (kickOffByLocal);
			}
			break;

		case InGameState.THROW_IN_CHASING:
		case InGameState.CORNER_CHASING:
			chaseSetPiece ();
			break;

		case InGameState.THROW_IN_DOING:
		case InGameState.CORNER_DOING:
			doSetPiece ();
			break;

		case InGameState.GOAL_KICK:
			// A goal kick runs in three steps: a one-second pause, then waiting until the keeper
			// has walked within 0.8 units of the ball, then half a second before restartPlay sends
			// it away and open play resumes; each step re-pins the ball every frame.
			placeBall (setPieceSpot);
			timer -= Time.deltaTime;
			if (timer <= 0) {
				state = InGameState.GOAL_KICK_RUNNING;
			}
			break;

		case InGameState.GOAL_KICK_RUNNING:
			placeBall (setPieceSpot);
			if ((goalKeeper.transform.position - sphere.transform.position).magnitude < 0.8f) {
				timer = 0.5f;
				state = InGameState.GOAL_KICK_KICKING;
			}
			break;

		case InGameState.GOAL_KICK_KICKING:
			placeBall (setPieceSpot);
			timer -= Time.deltaTime;
			if (timer <= 0) {
				goalKeeper.GetComponent<GoalKeeper_Script> ().restartPlay ();
				state = InGameState.NONE;
			}
			break;

		case InGameState.BREAK_TIME:
			// Waits until every outfield player is near the gate; PlayHalfTimeAnimation clears the
			// flag, so the summary loads only once.
			if (GameConstants.isHalfTimeAnimationRunning && allOffTheGround ()) {
				PlayHalfTimeAnimation ();
			}
			break;
		}
	}

	// the stands keep everyone within two strides of the lines
	void LateUpdate ()
	{
		// With the defaults players stay within x ±32 and z ±52, so they can still reach the gate
		// MatchViews places at x 32; keepers are not clamped.
		foreach (GameObject player in allPlayers) {
			Vector3 position = player.transform.position;
			player.transform.position = new Vector3 (Mathf.Clamp (position.x, -fieldHalfWidth - 2, fieldHalfWidth + 2), position.y, Mathf.Clamp (position.z, -fieldHalfLength - 2, fieldHalfLength + 2));
		}
	}

	// a half lasts ControllerScript.getGamePlayTimeFactor() minutes of play
	void runClock ()
	{
		// The clock stands still while players take their places, at half time and after the end.
		if (state == InGameState.PREPARE_TO_KICK_OFF || state == InGameState.BREAK_TIME || state == InGameState.END_MATCH) {
			return;
		}
		// Example: with a factor of 3 one real second adds 45 / 180 = 0.25 match minutes, so a
		// 45-minute half takes 180 seconds.
		gameTime += Time.deltaTime * 45 / (60f * ControllerScript.getGamePlayTimeFactor ());
		// In the first half the clock is capped at 45 and halfTime called; secondHalf stops this
		// from firing again once setupGameAfterHalfTime has set gameTime to 45.
		if (!secondHalf && gameTime >= 45) {
			gameTime = 45;
			halfTime ();
		} else if (gameTime >= 90) {
			gameTime = 90;
			fullTime ();
		}
	}

	void kickOff (bool byLocal)
	{
		// Only records who kicks off; the placement waits for the next Update in
		// PREPARE_TO_KICK_OFF.
		kickOffByLocal = byLocal;
		kickOffPending = true;
		state = InGameState.PREPARE_TO_KICK_OFF;
	}

	// everyone to his place, the ball on the centre spot at the feet of the kicking team's nearest player
	public void setTeamsInitialPosition (bool localKicksOff)
	{
		placeBall (center.position);
		foreach (GameObject player in allPlayers) {
			player.GetComponent<Player_Script> ().movePlayerToInitialPosition ();
			player.GetComponent<Player_Script> ().state = Player_Script.Player_State.PREPARE_TO_KICK_OFF;
		}
		foreach (GameObject keeper in new GameObject[] { localKeeper, visitingKeeper }) {
			keeper.transform.position = keeper.GetComponent<GoalKeeper_Script> ().initialPosition;
			keeper.GetComponent<GoalKeeper_Script> ().state = GoalKeeper_Script.GoalKeeper_State.RESTING;
		}
		// The selectable filter is off, so any outfield player of that side may take the kick-off.
		kicker = nearestPlayer (localKicksOff ? players : oponents, center.position, false);
		// The local side defends -z, so its kicker stands distanceFromOwner short of the spot on
		// the -z side and the opponents' kicker on +z; either way he faces the spot.
		float side = localKicksOff ? -1 : 1;
		kicker.transform.position = new Vector3 (center.position.x, kicker.transform.position.y, center.position.z + side * sphere.distanceFromOwner);
		kicker.transform.LookAt (new Vector3 (center.position.x, kicker.transform.position.y, center.position.z));
		kicker.GetComponent<Player_Script> ().state = Player_Script.Player_State.KICK_OFFER;
		sphere.owner = kicker;
		if (localKicksOff) {
			// sphere.inputPlayer is set only when the local side kicks off.
			sphere.inputPlayer = kicker;
		}
		// Pass and shot flags are cleared at every kick-off.
		ControllerScript.playerPassEnabled = false;
		ControllerScript.playerKickEnabled = false;
	}

	// the kick-off is taken: open play; at the first one the opponents wait before they go for the ball
	void startPlay ()
	{
		foreach (GameObject player in allPlayers) {
			// Only players still waiting are released; the kicker and anyone already given a task
			// keep their state.
			if (player.GetComponent<Player_Script> ().state == Player_Script.Player_State.PREPARE_TO_KICK_OFF) {
				player.GetComponent<Player_Script> ().state = Player_Script.Player_State.MOVE_AUTOMATIC;
			}
		}
		// The hold-back applies only to the match's first kick-off, and only when the difficulty
		// settings ask for it.
		if (firstKickOff && GameDifficultyParameters.oppenentPlayerWaitingToStoleBall) {
			waitingToStealBall = GameDifficultyParameters.waitingTimeToStealBall;
			setStates (oponents, Player_Script.Player_State.WAITING_TO_STOLE_BALL);
		}
		firstKickOff = false;
		state = InGameState.NONE;
	}

	// the opponent nearest the ball goes for it while the player's team has it or it is loose
	void opponentsPlay ()
	{
		// While the hold-back runs nobody is sent for the ball; on the frame it reaches zero the
		// waiting opponents go back to automatic movement, and the chase starts on the next frame.
		if (waitingToStealBall > 0) {
			waitingToStealBall -= Time.deltaTime;
			foreach (GameObject oponent in oponents) {
				if (waitingToStealBall <= 0 && oponent.GetComponent<Player_Script> ().state == Player_Script.Player_State.WAITING_TO_STOLE_BALL) {
					oponent.GetComponent<Player_Script> ().state = Player_Script.Player_State.MOVE_AUTOMATIC;
				}
			}
			return;
		}
		GameObject chaser = null;
		// A chaser is chosen only when the ball is loose or a local outfield player has it; when a
		// keeper or an opponent holds it there is none, and any current stealers are stood down.
		if (!sphere.owner || sphere.owner.tag == "PlayerTeam1") {
			chaser = nearestPlayer (oponents, sphere.transform.position, false);
		}
		foreach (GameObject oponent in oponents) {
			Player_Script player = oponent.GetComponent<Player_Script> ();
			bool attackingWithoutBall = player.state == Player_Script.Player_State.OPONENT_ATTACK && sphere.owner != oponent;
			if (oponent == chaser) {
				// The chaser is redirected only from a free state or from an attack without the
				// ball, so a passer or set-piece taker is not interrupted.
				if (isFree (player.state) || attackingWithoutBall) {
					player.state = Player_Script.Player_State.STOLE_BALL;
				}
			} else if (player.state == Player_Script.Player_State.STOLE_BALL || attackingWithoutBall) {
				player.state = Player_Script.Player_State.MOVE_AUTOMATIC;
			}
		}
	}

	void checkBallOut ()
	{
		Vector3 ball = sphere.transform.position;
		// The local keeper counts for the local side; the visiting keeper, or no touch yet, counts
		// for the visitors.
		bool localTouchedLast = lastTouch && (lastTouch.tag == "PlayerTeam1" || lastTouch.tag == "GoalKeeper");
		if (Mathf.Abs (ball.z) > fieldHalfLength) {
			bool behindVisitingGoal = ball.z > 0;
			// Between the posts and under the bar is a goal for the side attacking that end,
			// whoever touched last, so an own goal counts for the other side.
			if (Mathf.Abs (ball.x) < goalHalfWidth && ball.y < crossbarHeight) {
				goal (behindVisitingGoal);
			} else if (localTouchedLast == behindVisitingGoal) {
				goalKick (behindVisitingGoal ? visitingKeeper : localKeeper);
			} else {
				corner (behindVisitingGoal, ball);
			}
		} else if (Mathf.Abs (ball.x) > fieldHalfWidth) {
			// The throw-in spot is on the side line the ball crossed, level with the ball, with z
			// kept inside the pitch; the side that did not touch it last takes it.
			Vector3 spot = new Vector3 (Mathf.Sign (ball.x) * fieldHalfWidth, 0, Mathf.Clamp (ball.z, -fieldHalfLength, fieldHalfLength));
			startSetPiece (localTouchedLast ? oponents : players, spot, InGameState.THROW_IN_CHASING, Player_Script.Player_State.THROW_IN);
		}
	}

	void goal (bool byLocal)
	{
		if (byLocal) {
			score_local++;
			GameStatsScript.ownTeamGoals++;
			scoredbylocal = true;
		} else {
			score_visiting++;
			GameStatsScript.otherTeamGoals++;
			scoredbyvisiting = true;
		}
		SoundEffectManager.instance.playGoalSound ();
		hud.showNotificationLabelForText ("GOAL", 1);
		setStates (allPlayers, Player_Script.Player_State.GOAL_CELEBRATION);
		sphere.owner = null;
		timer = 3;
		// The side that conceded kicks off next.
		kickOffByLocal = !byLocal;
		state = InGameState.GOAL;
	}

	void goalKick (GameObject keeper)
	{
		goalKeeper = keeper;
		keeper.GetComponent<GoalKeeper_Script> ().state = GoalKeeper_Script.GoalKeeper_State.GOAL_KICK;
		// The goal kick spot is at x 0, 6 units in from the keeper's goal line: z ±44 with the
		// default length.
		setPieceSpot = new Vector3 (0, 0, Mathf.Sign (keeper.transform.position.z) * (fieldHalfLength - 6));
		placeBall (setPieceSpot);
		timer = 1;
		state = InGameState.GOAL_KICK;
	}

	void corner (bool byLocal, Vector3 ball)
	{
		if (byLocal) {
			GameStatsScript.ownTeamCorner++;
		} else {
			GameStatsScript.otherTeamCorner++;
		}
		// The spot sits half a unit inside the nearest corner: e.g. a ball out at x -12, z 51
		// gives x -29.5, z 49.5.
		Vector3 spot = new Vector3 (Mathf.Sign (ball.x) * (fieldHalfWidth - 0.5f), 0, Mathf.Sign (ball.z) * (fieldHalfLength - 0.5f));
		startSetPiece (byLocal ? players : oponents, spot, InGameState.CORNER_CHASING, Player_Script.Player_State.CORNER_KICK);
	}

	// the nearest player of the side that takes it runs to the spot
	void startSetPiece (GameObject[] team, Vector3 spot, InGameState chasing, Player_Script.Player_State takerState)
	{
		setPieceSpot = spot;
		placeBall (spot);
		// The nearest player of that side by plain distance takes it; he is also made the ball's
		// inputPlayer.
		candidateToThrowIn = nearestPlayer (team, spot, false);
		candidateToThrowIn.GetComponent<Player_Script> ().state = takerState;
		sphere.inputPlayer = candidateToThrowIn;
		state = chasing;
	}

	void chaseSetPiece ()
	{
		placeBall (setPieceSpot);
		Transform taker = candidateToThrowIn.transform;
		Vector3 way = new Vector3 (setPieceSpot.x - taker.position.x, 0, setPieceSpot.z - taker.position.z);
		// He walks on the ground plane at up to 6 units a second and stops distanceFromOwner short
		// of the spot; the step is capped so he does not pass that point.
		if (way.magnitude > sphere.distanceFromOwner + 0.05f) {
			taker.LookAt (new Vector3 (setPieceSpot.x, taker.position.y, setPieceSpot.z));
			taker.position += taker.forward * Mathf.Min (way.magnitude - sphere.distanceFromOwner, 6 * Time.deltaTime);
			return;
		}
		// he holds the ball facing the field: to the centre for a throw-in, to the goal area for a corner
		bool throwIn = state == InGameState.THROW_IN_CHASING;
		// For a corner the target is on the middle of the pitch, 10 units in from that goal line:
		// z ±40 with the defaults.
		Vector3 target = throwIn ? center.position : new Vector3 (0, 0, Mathf.Sign (setPieceSpot.z) * (fieldHalfLength - 10));
		taker.LookAt (new Vector3 (target.x, taker.position.y, target.z));
		sphere.owner = candidateToThrowIn;
		state = throwIn ? InGameState.THROW_IN_DOING : InGameState.CORNER_DOING;
	}

	// the computer plays it at once, the player on pass or shoot
	void doSetPiece ()
	{
		// A local taker waits until pass or shoot is flagged or Space is held; an opposing taker
		// plays it on the same frame.
		if (candidateToThrowIn.tag == "PlayerTeam1" && !ControllerScript.playerPassEnabled && !ControllerScript.playerKickEnabled && !Input.GetKey (KeyCode.Space)) {
			return;
		}
		ControllerScript.playerPassEnabled = false;
		ControllerScript.playerKickEnabled = false;
		Player_Script taker = candidateToThrowIn.GetComponent<Player_Script> ();
		candidateToThrowIn.GetComponent<Animation> ().Play ("pass");
		taker.timeToBeSelectable = 1;
		taker.state = Player_Script.Player_State.PASSING;
		// Open play resumes on the frame the ball is played, and the taker is handed over in
		// PASSING.
		state = InGameState.NONE;
	}

	void halfTime ()
	{
		SoundEffectManager.instance.playWhistleSound ();
		// halfTime releases the ball and turns off its collider; setupGameAfterHalfTime turns it
		// back on.
		sphere.owner = null;
		// nobody walking off may take the ball
		sphere.GetComponent<SphereCollider> ().enabled = false;
		setStates (allPlayers, Player_Script.Player_State.WALK_OUT_GROUND);
		GameConstants.isHalfTimeAnimationRunning = true;
		// The skip button stays up until PlayHalfTimeAnimation hides it; that method is public, so
		// the walk-off can be cut short by calling it directly.
		btnSkip.SetActive (true);
		state = InGameState.BREAK_TIME;
	}

	bool allOffTheGround ()
	{
		foreach (GameObject player in allPlayers) {
			Vector3 way = groundEntryGatePosition.transform.position - player.transform.position;
			// Distance is measured on the ground plane; a single player more than 2 units away
			// keeps the walk-off going.
			if (new Vector3 (way.x, 0, way.z).magnitude > 2) {
				return false;
			}
		}
		return true;
	}

	// the walk-off is over (or skipped): the half-time summary
	public void PlayHalfTimeAnimation ()
	{
		GameConstants.isHalfTimeAnimationRunning = false;
		btnSkip.SetActive (false);
		Instantiate (Resources.Load ("SubMenus/SummaryMenu"));
	}

	// the second half, kicked off by the side that did not kick off the first; only once
	public void setupGameAfterHalfTime ()
	{
		// Any call outside half time, a second call included, does nothing.
		if (state != InGameState.BREAK_TIME) {
			return;
		}
		secondHalf = true;
		gameTime = 45;
		GameConstants.isHalfTimeAnimationRunning = false;
		sphere.GetComponent<SphereCollider> ().enabled = true;
		// Start had the local side kick off the first half, so the opponents take the second.
		kickOff (false);
	}

	void fullTime ()
	{
		SoundEffectManager.instance.playWhistleSound ();
		sphere.owner = null;
		// Everyone rests, and END_MATCH stops both the clock and the play logic.
		setStates (allPlayers, Player_Script.Player_State.RESTING);
		state = InGameState.END_MATCH;

		ControllerScript.matchDraw = score_local == score_visiting;
		// A draw also names team2 as winner; matchDraw tells the two apart.
		ControllerScript.winningTeam = score_local > score_visiting ? GameConstants.mySelectedTeam : ControllerScript.team2;
		ControllerScript.recordAMatchComplete ();
		if (score_local > score_visiting) {
			ControllerScript.recordAMatchWon ();
		} else {
			// Any match not won, a draw included, resets the stored run of consecutive wins to 0.
			PlayerPrefs.SetInt ("ContinounsMatchedWon", 0);
			PlayerPrefs.Save ();
		}
		if (ControllerScript.matchDraw) {
			unlockAchievement (AchievementManager.AchievementNames.DRAWAMATCH);
		}
		// Ten goals or more unlock both goal achievements, each with its own dialog if new.
		if (score_local >= 7) {
			unlockAchievement (AchievementManager.AchievementNames.MAKE7GOALS);
		}
		if (score_local >= 10) {
			unlockAchievement (AchievementManager.AchievementNames.MAKE10GOALS);
		}
		Instantiate (Resources.Load ("SubMenus/SummaryMenu"));
	}

	void unlockAchievement (AchievementManager.AchievementNames achievement)
	{
		// The dialog is shown and the unlock stored only the first time; an achievement already
		// held adds nothing.
		if (!AchievementManager.IsAchievementUnlock (achievement)) {
			Instantiate (Resources.Load ("SubMenus/AchievementDialog"));
			AchievementManager.UnlockAchievement (achievement);
		}
	}

	void placeBall (Vector3 spot)
	{
		sphere.owner = null;
		// The ball rests at its collider radius above y 0 (0.25 as MatchViews builds it), with the
		// owner cleared and the velocity zeroed, so calling this every frame holds it still.
		sphere.transform.position = new Vector3 (spot.x, sphere.GetComponent<SphereCollider> ().radius, spot.z);
		sphere.GetComponent<Rigidbody> ().velocity = Vector3.zero;
	}

	void setStates (GameObject[] team, Player_Script.Player_State playerState)
	{
		foreach (GameObject player in team) {
			player.GetComponent<Player_Script> ().state = playerState;
		}
	}

	public GameObject nearestPlayer (GameObject[] team, Vector3 point, bool selectableOnly)
	{
		GameObject nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (GameObject player in team) {
			float distance = (player.transform.position - point).magnitude;
			// Strict less-than keeps the first of equally near players; with selectableOnly,
			// temporarily unselectable players are skipped, and null comes back if none qualifies
			// or the team is empty.
			if (distance < nearestDistance && !(selectableOnly && player.GetComponent<Player_Script> ().temporallyUnselectable)) {
				nearest = player;
				nearestDistance = distance;
			}
		}
		return nearest;
	}

	// a player who only keeps his place may be given another task
	public static bool isFree (Player_Script.Player_State playerState)
	{
		return playerState == Player_Script.Player_State.MOVE_AUTOMATIC || playerState == Player_Script.Player_State.ONE_STEP_BACK
			|| playerState == Player_Script.Player_State.GO_ORIGIN || playerState == Player_Script.Player_State.RESTING;
	}
}
