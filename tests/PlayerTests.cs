/*
 * Holds the shared runner used by every scene test: Run plays a scene on input lines and returns
 * the log, and InputFile reads a stored input file. The tests here check walking, running and
 * turning by keys and by joystick, the on-screen buttons, and a follower.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	/// <summary>Runs the scene on the input lines, returning the log.</summary>
	internal static List<string> Run(string scene, params string[] input)
	{
		// The enemies' pathing frames follow a static count of pathing instances: start it as a new process does.
		typeof(FrameDistributionID<AI_I_Pathing>).GetField("nextId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		List<string> log = new List<string>();
		// Every line the run writes goes into the list; Console.WriteLine is put back afterwards
		// for code that does not capture.
		Host.logWriter = log.Add;
		new Player(scene, input).Run();
		Host.logWriter = System.Console.WriteLine;
		return log;
	}

	/// <summary>The lines of example/input/name.txt.</summary>
	internal static string[] InputFile(string name, [CallerFilePath] string here = "")
	{
		// here takes the calling source file's path, so the input folder is found beside tests/
		// whatever the working directory is.
		return File.ReadAllLines(Path.Combine(Path.GetDirectoryName(here), "../example/input/" + name + ".txt"));
	}

	[Fact]
	public void KeysWalkAndTurnThePlayerRelativeToTheCameraThroughIdleWalkAndRun()
	{
		List<string> log = Run("player", "10 hold W", "50 release W", "50 hold D", "90 release D");
		Assert.Contains("12: player: walk facing (0.0, 0.0, 1.0)", log);
		Assert.Contains("17: player: run facing (0.0, 0.0, 1.0)", log);
		// One second after the press, the player has moved 2.1 in z.
		Assert.Contains("30: status: t=1.0 player (0.0, 0.0, 2.1) health 100 enemies 0 player at (0.0, 0.0, 2.1) facing (0.0, 0.0, 1.0)", log);
		Assert.Contains("54: player: run facing (1.0, 0.0, 0.0)", log);
		Assert.Contains("90: status: t=3.0 player (4.5, 0.0, 5.6) health 100 enemies 0 player at (4.5, 0.0, 5.6) facing (1.0, 0.0, 0.0)", log);
		Assert.Contains("101: player: idle facing (1.0, 0.0, 0.0)", log);
		Assert.Contains("27: sound: #3 footstep.wav at (0.0, 0.0, 1.5)", log);
	}

	[Fact]
	public void JoystickMovesThePlayerAndButtonsReportAndDraw()
	{
		List<string> log = Run("player", "10 touch 0 142 142", "12 touch 0 142 175", "40 touch 0 200 142", "70 lift 0", "80 touch 1 924 100", "82 lift 1");
		// -0.0 is how a negative zero or a tiny negative component prints, and the log is matched
		// literally.
		Assert.Contains("14: player: walk facing (-0.0, 0.0, 1.0)", log);
		Assert.Contains("47: player: run facing (1.0, 0.0, -0.0)", log);
		Assert.Contains("79: player: idle facing (1.0, 0.0, -0.0)", log);
		Assert.Contains(log, l => l.StartsWith("40: drawn: DrawTexture: stick_back @ 40,523.2 204.8x204.8; DrawTexture: stick_thumb @ 163.1,600.3"));
		Assert.Contains("80: AttackButton down", log);
		Assert.Contains(log, l => l.StartsWith("80: drawn:") && l.Contains("Attack_down @ 864,608 120x120"));
		Assert.Contains("83: AttackButton up", log);
	}

	[Fact]
	public void AFollowerMovedByCharacterMoverTransformFollowsThePlayerUntilWithinRange()
	{
		List<string> log = Run("player", InputFile("follower"));
		Assert.Contains("1: follower: (2.0, 2.0)", log);
		Assert.Contains("43: follower: (1.9, 2.0)", log);
		// The last follower line comes at 60, when the follower has come within range of the
		// player.
		Assert.Equal("60: follower: (0.4, 1.5)", log.FindLast(l => l.Contains(": follower: ")));
	}
}
