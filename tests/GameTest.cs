using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, as the host does, with its saved data in a new folder; the log is kept.
public abstract class GameTest
{
	protected StringWriter log = new StringWriter();

	protected GameTest()
	{
		Engine.Reset(Path.Combine(Path.GetTempPath(), "football-tests", Guid.NewGuid().ToString()));
		Console.SetError(log);
		Views.Register();
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		GameModeManager.mode = GameModeManager.GameMode.QUICK_MATCH;
		ControllerScript.team2 = string.Empty;
		ControllerScript.playerPassEnabled = ControllerScript.playerKickEnabled = ControllerScript.playerForceSnatchEnabled = false;
		ControllerScript.sprintEnabled = ControllerScript.playerGoldenShoeEnabled = false;
		GameConstants.knockoutMatchNumber = 0;
		GameConstants.knockoutPlayingTeams.Clear();
		GameConstants.tournamentPlayingTeams.Clear();
		GameDifficultyParameters.oppenentPlayerWaitingToStoleBall = true;
		Application.LoadLevel("MainMenuScene");
		Frames(2);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	protected static void Click(string name)
	{
		Assert.True(Engine.Click(name), "no active object named " + name);
		Engine.Frame();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
	protected static string Sprite(string name) { return Find(name).GetComponent<UISprite>().spriteName; }

	// A saved team, then straight into a match of the given mode against the given opponent.
	protected static InGameState_Script StartMatch(GameModeManager.GameMode mode, string opponent = "GER")
	{
		GameConstants.mySelectedTeam = "BRA";
		GameConstants.saveMySelectedTeam();
		GameModeManager.mode = mode;
		ControllerScript.team2 = opponent;
		ControllerScript.LoadGamePlayScene();
		Frames(3);
		return Camera.main.GetComponent<InGameState_Script>();
	}
}
