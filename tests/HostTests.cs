using System;
using System.IO;
using Xunit;

public class HostTests : GameTest
{
	// The start program read from a pipe: a match restarted from the pause menu kicks off on the next
	// command, and show follows the sprint bar and where everyone stands.
	[Fact]
	public void HostRestartsAMatchAndShowsWhereEveryoneStands()
	{
		string home = Path.Combine(Path.GetTempPath(), "football-tests", Guid.NewGuid().ToString());
		Directory.CreateDirectory(home);
		Environment.SetEnvironmentVariable("HOME", home);
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetIn(new StringReader("click PlayButton\nclick NextButton\nclick QuickMatchButton\nclick Stadium1Button\nclick NextButton\nclick Continent1Button\nclick GER\nclick PauseButton\nclick RestartButton\nclick PassButton\nframes 30\nshow\nquit\n"));
		Type.GetType("Program, Host").GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
		Assert.Contains("sound: pass", log.ToString());
		Assert.Contains("HUD/SprintSlider = 1.00", output.ToString());
		Assert.Matches(@"Ball at x -?\d+\.\d\d z -?\d+\.\d\d", output.ToString());
		Assert.Contains("Oponent5 at x ", output.ToString());
		Assert.Contains("GoalKeeper at x ", output.ToString());
	}
}
