/*
 * Builds the match scene in code: a camera that carries the referee script and follows the ball,
 * the ball with its shadow, two keepers, two area triggers, the goals with their shooting targets,
 * five outfield players a side, the HUD, the sound effects and an ad controller. Each builder
 * links the components it makes by reference, so order matters: the referee's ball and entry gate
 * are set before any player or the HUD reads them. The other public builders make the pause,
 * summary, match-end and purchase menus on request.
 */
using UnityEngine;

// The match scene and the match's prefabs. The pitch: side lines at x = +-30, goal lines at z = +-50;
// the player's team (PlayerTeam1) defends -z and attacks +z.
public class MatchViews
{
	/// <summary>
	/// The local side's five starting places, all on its own half; each opponent takes a place
	/// mirrored through the centre spot, e.g. (10, 0.22, -15) becomes (-10, 0.22, 15). The y of
	/// 0.22 matches the keepers'.
	/// </summary>
	static readonly Vector3[] teamPlaces = {
		new Vector3 (2, 0.22f, -2), new Vector3 (-6, 0.22f, -0.3f), new Vector3 (10, 0.22f, -15),
		new Vector3 (-10, 0.22f, -15), new Vector3 (0, 0.22f, -30)
	};

	public static void MatchScene ()
	{
		GameObject camera = Views.Node ("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera> ();
		camera.transform.position = new Vector3 (0, 12, -18);
		InGameState_Script inGame = camera.AddComponent<InGameState_Script> ();
		Camera_Script follow = camera.AddComponent<Camera_Script> ();
		// The follow offset matches the starting position, so following keeps the opening view: 12
		// up and 18 back towards the local goal.
		follow.targetOffsetPos = new Vector3 (0, 12, -18);

		GameObject ball = Views.Node ("Ball", null, "Ball");
		Sphere sphere = ball.AddComponent<Sphere> ();
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<SphereCollider> ().radius = 0.25f;
		Views.Node ("BallShadow", ball, "Shadow_Ball").AddComponent<Sombra_Script> ();
		// The ball and the referee hold each other; inGame.sphere and the gate must be set before
		// Player and Hud read them below.
		sphere.inGame = inGame;
		follow.target = ball.transform;
		inGame.sphere = sphere;
		inGame.center = Views.Node ("Center", null).transform;
		// The gate is 2 units past the side line at x 30, exactly where InGameState_Script clamps
		// players, so they can reach it at half time.
		inGame.groundEntryGatePosition = Place (Views.Node ("GroundEntryGate", null), new Vector3 (32, 0, 0));

		// Keepers stand one unit in front of their goal lines at z ±50; the local one guards -z,
		// the end PlayerTeam1 defends.
		GameObject localKeeper = Keeper ("GoalKeeper", -49, sphere);
		GameObject visitingKeeper = Keeper ("GoalKeeper_Oponent", 49, sphere);
		// Trigger boxes 40 wide, 6 high and 16 deep, centred 8 units in, so each reaches from z
		// ±34 to its goal line.
		Area ("AreaLocal", -42);
		Area ("AreaVisiting", 42);
		// each side shoots at a target inside a post of the goal it attacks
		Transform[] localGoal = { Place (Views.Node ("GoalLocal", null), new Vector3 (0, 0, -50)).transform, Place (Views.Node ("GoalTargetLocal", null), new Vector3 (2.5f, 1, -50)).transform };
		Transform[] visitingGoal = { Place (Views.Node ("GoalVisiting", null), new Vector3 (0, 0, 50)).transform, Place (Views.Node ("GoalTargetVisiting", null), new Vector3 (2.5f, 1, 50)).transform };
		for (int i = 0; i < teamPlaces.Length; i++) {
			// Each side gets its own keeper, the other keeper and the goal it attacks: the local
			// players aim at +z, the opponents at -z. The names run Player1 to Player5 and
			// Oponent1 to Oponent5.
			Player ("Player" + (i + 1), "PlayerTeam1", teamPlaces [i], inGame, localKeeper, visitingKeeper, visitingGoal);
			Player ("Oponent" + (i + 1), "OponentTeam", new Vector3 (-teamPlaces [i].x, teamPlaces [i].y, -teamPlaces [i].z), inGame, visitingKeeper, localKeeper, localGoal);
		}

		Hud (inGame, ball);
		SoundEffects ();
		Views.Add<AdController> (null, "UI Root", "UI");
	}

	static GameObject Place (GameObject node, Vector3 position)
	{
		node.transform.position = position;
		return node;
	}

	static GameObject Keeper (string tag, float z, Sphere sphere)
	{
		// The tag doubles as the node name, so InGameState_Script's tag searches find both
		// keepers.
		GameObject keeper = Place (Views.Node (tag, null, tag), new Vector3 (0, 0.22f, z));
		keeper.AddComponent<CapsuleCollider> ();
		keeper.AddComponent<GoalKeeper_Script> ().sphere = sphere;
		return keeper;
	}

	static void Area (string name, float z)
	{
		BoxCollider box = Place (Views.Node (name, null), new Vector3 (0, 1, z)).AddComponent<BoxCollider> ();
		box.isTrigger = true;
		box.size = new Vector3 (40, 6, 16);
		box.gameObject.AddComponent<Area_Script> ();
	}

	static void Player (string name, string tag, Vector3 place, InGameState_Script inGame, GameObject ownKeeper, GameObject opponentKeeper, Transform[] goal)
	{
		// The tag decides the side: InGameState_Script and the host's show command find players
		// only by these tags.
		GameObject node = Place (Views.Node (name, null, tag), place);
		node.AddComponent<Animation> ();
		node.AddComponent<CapsuleCollider> ();
		Player_Script player = node.AddComponent<Player_Script> ();
		player.Name = name;
		player.sphere = inGame.sphere;
		player.inGame = inGame;
		player.ownGoalKeeper = ownKeeper;
		player.opponentGoalKeeper = opponentKeeper;
		// goal[0] is the goal's centre on its line, goal[1] the shooting target 2.5 to one side
		// and 1 up.
		player.goalPosition = goal [0];
		player.goalTargetKickPosition = goal [1];
		// The head node is placed 1.7 above the player's start.
		player.headTransform = Place (Views.Node ("Head", node), place + new Vector3 (0, 1.7f, 0)).transform;
		player.groundEntryGatePosition = inGame.groundEntryGatePosition;
	}

	static void Hud (InGameState_Script inGame, GameObject ball)
	{
		// Each HUD button is tied to one HudButtonListener handler, and held buttons to a press
		// and a release handler.
		HudButtonListener hud = Views.Add<HudButtonListener> (null, "HUD");
		GameObject root = hud.gameObject;
		hud.sphere = inGame.sphere;
		inGame.hud = hud;
		GameObject scores = Views.Node ("HudScores", root, "HudScores");
		// The score node is also handed to the replay manager below as scoreHUD.
		Views.Label (scores, "Score").gameObject.AddComponent<ScoreHUD> ();
		Views.Label (scores, "Team1Name").gameObject.AddComponent<HudScript> ();
		Views.Label (scores, "Team2Name").gameObject.AddComponent<HudScript> ();
		hud.notificationLabel = Views.Label (root, "Notification");
		hud.perfectSnatchCounterLabel = Views.Label (root, "SnatchCount");
		hud.sprintSlider = Views.Add<UISlider> (root, "SprintSlider");
		hud.sprintButton = Views.HoldButton (root, "SprintButton", hud.sprintButtonPressed, hud.sprintButtonReleased, "normalButton").GetComponent<UISprite> ();
		hud.goldenShoeButton = Views.Button (root, "GoldenShoeButton", hud.goldenShoeButtonPressed, "goldenShoeNormal").GetComponent<UISprite> ();
		hud.kamcordReplayButton = Views.Button (root, "ReplayButton", hud.showKamcordReplay).GetComponent<UISprite> ();
		hud.joystickDummyButton = Views.Button (root, "JoystickDummyButton", hud.joystickDummyButtonClicked);
		Views.HoldButton (root, "PassButton", hud.passButtonPressed, hud.passButtonReleased);
		Views.HoldButton (root, "ShootButton", hud.kickButtonPressed, hud.kickButtonReleased);
		Views.Button (root, "SnatchButton", hud.snatchButtonClicked);
		Views.Button (root, "PauseButton", hud.pauseButtonClicked);
		Views.Button (root, "ReplaySkipButton", hud.replaySkipButtonClicked);
		GameObject joystick = Views.Node ("MobileJoystick", root, "MobileJoystick");
		// One skip sprite is shared: InGameState_Script shows it at half time, and the replay
		// manager holds it as both skipButtonHUD and btnSkip; it starts hidden.
		GameObject skip = inGame.btnSkip = Views.Sprite (root, "btnSkip", "skip").gameObject;
		skip.AddComponent<SkipMenuListener> ();
		skip.SetActive (false);
		MenuViews.SlidingMenu (root);

		// Two screen-space touch buttons, 100 pixels square and 40 up from the bottom edge, at x
		// 860 and 740; the shoot button is given the ball object.
		TouchButton ("ShootTouchButton", 860).AddComponent<Shoot_Script> ().sphere = ball;
		TouchButton ("SprintTouchButton", 740).AddComponent<Sprint_Script> ();

		ReplayCameraManagerScript replay = Views.Add<ReplayCameraManagerScript> (null, "ReplayCameraManager", "ReplayCameraManager");
		// Both replay cameras are children of the manager node, each with its own SmoothFollow.
		replay.cameraTeam1 = ReplayCamera ("ReplayCameraTeam1", replay.gameObject);
		replay.cameraTeam2 = ReplayCamera ("ReplayCameraTeam2", replay.gameObject);
		replay.scoreHUD = scores;
		replay.skipButtonHUD = replay.btnSkip = skip;
		replay.joyStick = joystick;
	}

	static GameObject TouchButton (string name, float x)
	{
		GameObject button = Views.Node (name, null);
		button.AddComponent<GUITexture> ().pixelInset = new Rect (x, 40, 100, 100);
		return button;
	}

	static GameObject ReplayCamera (string name, GameObject parent)
	{
		GameObject camera = Views.Node (name, parent);
		camera.AddComponent<Camera> ();
		camera.AddComponent<SmoothFollow> ();
		return camera;
	}

	static void SoundEffects ()
	{
		GameObject node = Views.Node ("SoundEffectManager", null);
		node.AddComponent<AudioSource> ();
		SoundEffectManager sounds = node.AddComponent<SoundEffectManager> ();
		// Three goal clips, plus whistle, kick, pass and tackle; music and crowd get their own
		// AudioSource children.
		sounds.goalSoundClip = new AudioClip[] { Clip ("goal1"), Clip ("goal2"), Clip ("goal3") };
		sounds.whistleSoundClip = Clip ("whistle");
		sounds.playerKickSound = Clip ("kick");
		sounds.playerPassSound = Clip ("pass");
		sounds.playerTackleSound = Clip ("tackle");
		sounds.InMatchBGMPlayer = Views.Add<AudioSource> (node, "InMatchBGM");
		sounds.InMatchCrowdSoundPlayer = Views.Add<AudioSource> (node, "CrowdSound");
	}

	static AudioClip Clip (string name)
	{
		// The clip carries only a name; nothing is loaded into it here.
		AudioClip clip = new AudioClip ();
		clip.name = name;
		return clip;
	}

	public static GameObject PauseMenu ()
	{
		PauseMenuListener menu = Views.Add<PauseMenuListener> (null, "PauseMenu");
		GameObject root = menu.gameObject;
		Views.Button (root, "ResumeButton", menu.ResumeButtonClicked);
		// musicStatus keeps the music button so the pause menu can reach it later.
		menu.musicStatus = Views.Button (root, "PauseMusicButton", menu.MusicStatus);
		Views.Button (root, "EndMatchButton", menu.EndMatchButtonClicked);
		Views.Button (root, "RestartButton", menu.RestartButtonClicked);
		return root;
	}

	public static GameObject SummaryMenu ()
	{
		SummaryMenuManager menu = Views.Add<SummaryMenuManager> (null, "SummaryMenu");
		GameObject root = menu.gameObject;
		menu.background = Views.Sprite (root, "Background", "summaryBackground").gameObject;
		menu.title = Views.Label (root, "Title");
		// The stat labels sit under a Content node stored on the menu, and the half-time listener
		// with its start-second-half button sits inside it too.
		GameObject content = menu.content = Views.Node ("Content", root);
		menu.name_team1 = Views.Label (content, "NameTeam1");
		menu.name_team2 = Views.Label (content, "NameTeam2");
		menu.flag_team1 = Views.Sprite (content, "FlagTeam1");
		menu.flag_team2 = Views.Sprite (content, "FlagTeam2");
		menu.pass_team1 = Views.Label (content, "PassesTeam1");
		menu.pass_team2 = Views.Label (content, "PassesTeam2");
		menu.goals_team1 = Views.Label (content, "GoalsTeam1");
		menu.goals_team2 = Views.Label (content, "GoalsTeam2");
		menu.attacks_team1 = Views.Label (content, "AttacksTeam1");
		menu.attacks_team2 = Views.Label (content, "AttacksTeam2");
		Views.Button (content, "ContinueButton", menu.continueButtonClicked);
		HalfTimeMenuListener halfTime = Views.Add<HalfTimeMenuListener> (content, "HalfTime");
		Views.Button (halfTime.gameObject, "StartSecondHalfButton", halfTime.startMatchButtonClicked);
		return root;
	}

	public static GameObject MatchEndMenu_Quick ()
	{
		MatchEndMenuManager menu = Views.Add<MatchEndMenuManager> (null, "MatchEndMenu_Quick");
		GameObject root = menu.gameObject;
		// ResultLabels returns goals, team 1, team 2 and coins in that order; the quick and
		// knockout menus both index it that way.
		UILabel[] labels = ResultLabels (root);
		menu.goalsLabel = labels [0];
		menu.team1Label = labels [1];
		menu.team2Label = labels [2];
		menu.coinsEarn = labels [3];
		menu.team1Sprite = Views.Sprite (root, "Team1Flag");
		menu.team2Sprite = Views.Sprite (root, "Team2Flag");
		Views.Button (root, "RestartButton", menu.restartButtonClicked);
		Views.Button (root, "TellFriendButton", menu.tellFriendButtonClicked);
		Views.Button (root, "QuitButton", menu.QuitMatchButtonClicked);
		return root;
	}

	public static GameObject MatchEndMenu_Knockout ()
	{
		KnockoutMatchEndMenuManager menu = Views.Add<KnockoutMatchEndMenuManager> (null, "MatchEndMenu_Knockout");
		GameObject root = menu.gameObject;
		UILabel[] labels = ResultLabels (root);
		menu.goalsLabel = labels [0];
		menu.team1Label = labels [1];
		menu.team2Label = labels [2];
		menu.coinsEarn = labels [3];
		menu.team1Sprite = Views.Sprite (root, "Team1Flag");
		menu.team2Sprite = Views.Sprite (root, "Team2Flag");
		menu.starsSprite = Views.Sprite (root, "Stars");
		menu.matchSummaryText = Views.Label (root, "MatchSummary");
		menu.menuTitleLabel = Views.Label (root, "MenuTitle");
		menu.nextMatchButton = Views.Button (root, "NextMatchButton", menu.nextMatchButtonClicked);
		// The arrow sprite is a child of the next-match button.
		Views.Sprite (menu.nextMatchButton, "NextArrow", "arrow");
		menu.restartMatchButton = Views.Button (root, "RestartButton", menu.restartButtonClicked);
		Views.Button (root, "TellFriendButton", menu.tellFriendButtonClicked);
		Views.Button (root, "QuitButton", menu.QuitMatchButtonClicked);
		return root;
	}

	public static GameObject MatchEndMenu_Tournament ()
	{
		LostMenuListener menu = Views.Add<LostMenuListener> (null, "MatchEndMenu_Tournament");
		// The tournament end menu has only the logo sprites and a quit button handled by
		// LostMenuListener.
		Logos (menu.gameObject);
		Views.Button (menu.gameObject, "QuitButton", menu.QuitTournament);
		return menu.gameObject;
	}

	// the goals, the two teams and the coins earned, counting up; with the logos
	static UILabel[] ResultLabels (GameObject root)
	{
		Logos (root);
		UILabel coins = Views.Label (root, "CoinsEarned");
		// Only the coins label counts up.
		coins.gameObject.AddComponent<NGUICountingLabelScript> ();
		return new UILabel[] { Views.Label (root, "Goals"), Views.Label (root, "Team1"), Views.Label (root, "Team2"), coins };
	}

	static void Logos (GameObject root)
	{
		// Each of the six sprites uses its name for both node and sprite and gets its own
		// MatchSummaryMenuListener.
		foreach (string logo in new string[] { "WonLogo", "LostLogo", "WonOrLost", "MatchDraw", "TournamentSubTitle", "MainMenuButton" }) {
			Views.Sprite (root, logo, logo).gameObject.AddComponent<MatchSummaryMenuListener> ();
		}
	}

	// a dialog that offers an item for sale: no billing service is here, so it can only be closed
	public static GameObject PurchaseDialog (string name)
	{
		// The name is both the root's name and the body's sprite, so one builder serves every item
		// offered; both buttons go to the one RemoveBreakTimeVideoDialogListener.
		GameObject root = Views.Node (name, null);
		RemoveBreakTimeVideoDialogListener dialog = Views.Add<RemoveBreakTimeVideoDialogListener> (root, "Dialog");
		GameObject body = dialog.alertBoxBody = Views.Sprite (dialog.gameObject, "AlertBoxBody", name).gameObject;
		Views.Button (body, "CloseDialogButton", dialog.closeDialogButtonClicked);
		Views.Button (body, "BuyButton", dialog.confirmPurchaseButtonClicked);
		return root;
	}
}
