// The start: builds the views, loads MainMenuScene and plays the engine's part, reading commands from
// standard input, one a line, until "quit" or the game quits.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

class Program
{
	static void Main()
	{
		Engine.Reset(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".football"));
		Views.Register();
		Application.LoadLevel("MainMenuScene");
		Engine.Frame();
		Engine.Frame();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (words.Length > 0 && !Run(words)) break;
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		PlayerPrefs.Save();
	}

	static string Number(float value)
	{
		return value.ToString("0.00", CultureInfo.InvariantCulture);
	}

	// Runs one command; every command but show, frames and quit is followed by one frame (two when it loads
	// a scene, so that the new scene's menu has started).
	static bool Run(string[] words)
	{
		string name = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "quit":
				return false;
			case "show":
				Console.WriteLine("scene: " + Application.loadedLevelName);
				foreach (string line in Engine.Describe()) Console.WriteLine(line);
				foreach (string tag in new[] { "Ball", "PlayerTeam1", "OponentTeam", "GoalKeeper", "GoalKeeper_Oponent" })
					foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag))
						Console.WriteLine(g.name + " at x " + Number(g.transform.position.x) + " z " + Number(g.transform.position.z));
				return true;
			case "frames":
				for (int i = int.Parse(name); i > 0; i--) Engine.Frame();
				return true;
			case "click":
				if (!Engine.Click(name)) Console.WriteLine("no active object named " + name);
				break;
			case "touch":
				if (!Engine.Touch(name, words[2] == "ended" ? TouchPhase.Ended : TouchPhase.Stationary)) Console.WriteLine("no active object named " + name);
				break;
			case "key":
				Input.SetKey(name, words[2] == "down");
				break;
			case "axis":
				Input.SetAxes(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			default:
				Console.WriteLine("commands: click NAME, frames N, key NAME down|up, axis H V, touch NAME stationary|ended, show, quit");
				return true;
		}
		if (Engine.Frame()) Engine.Frame();
		return true;
	}
}
