using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class WaveTests
{
	/// <summary>Runs the scene on its input file in example/input, returning the log.</summary>
	private static List<string> Run(string scene, [CallerFilePath] string here = "")
	{
		// The enemies' pathing frames follow a static count of pathing instances: start it as a new process does.
		typeof(FrameDistributionID<AI_I_Pathing>).GetField("nextId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		List<string> log = new List<string>();
		Host.logWriter = log.Add;
		new Player(scene, File.ReadAllLines(Path.Combine(Path.GetDirectoryName(here), "../example/input/" + scene + ".txt"))).Run();
		Host.logWriter = System.Console.WriteLine;
		return log;
	}

	private static int Frame(List<string> log, string part)
	{
		string line = log.Find(l => l.Contains(part));
		Assert.True(line != null, "no line with " + part);
		return int.Parse(line.Split(':')[0]);
	}

	[Fact]
	public void WavesSpawnFasterNamedEnemiesAndSegmentsMoveOnByKillsTimeoutStragglersBossAndWalking()
	{
		List<string> log = Run("waves");
		List<string> beach = log.FindAll(l => l.Contains("(ENEMY) spawns") && Frame(log, "Support starts") > int.Parse(l.Split(':')[0]));
		Assert.Equal(new[] { "2.50", "3.00", "3.50", "4.00" }, beach.ConvertAll(l => l.Substring(l.Length - 4)));
		Assert.DoesNotContain(beach, l => l.Contains(": Enemy"));
		Assert.True(new HashSet<string>(beach.ConvertAll(l => l.Substring(l.IndexOf("wearing")).Split(',')[0])).Count > 1);
		Assert.Contains("1: checkpoint: beach", log);
		List<string> kills = log.FindAll(l => l.EndsWith("killed by Player(Clone)"));
		Assert.Equal(Frame(log, "wave beach 1 finished"), Frame(kills, kills[1]));
		Assert.Equal(120 + 3, Frame(log, "combat ends: Beach") - Frame(log, "wave beach 2 finished"));
		Assert.Equal(2, log.FindAll(l => l.StartsWith(Frame(log, "combat ends: Beach") + ":") && l.EndsWith(" removed")).Count);
		Assert.True(Frame(log, "wave support enemies finished") < Frame(log, "Boss fight starts"));
		Assert.Contains(log, l => l.Contains(": screenshots: BOSS_"));
		string boss = log.Find(l => l.Contains("(ENEMY ARTEMISIA) spawns"));
		Assert.Equal(Frame(log, boss.Substring(boss.IndexOf(": ") + 2).Split('(')[0] + "killed by Player"), Frame(log, "wave boss finished"));
		Assert.True(Frame(log, "Walk to the gate starts") < Frame(log, "Exit starts"));
		Assert.EndsWith(": quit", log[log.Count - 1]);
	}

	[Fact]
	public void SegmentCutsceneAndTimerVolleysFireOneArrowPerZoneThatHurtsSticksSplashesAndFades()
	{
		List<string> log = Run("arrows");
		Assert.Equal(new[] { "31", "190", "244", "331" }, log.FindAll(l => l.EndsWith(": volley starts from Launcher")).ConvertAll(l => l.Split(':')[0]));
		Assert.Equal(20, log.FindAll(l => l.Contains(" launched at (")).Count);
		foreach(string part in new[] { ": Player notices a rain: yes, from (0.0, 1.0, -25.0)", ": Soldier health: 75", ": Player health: 75", "after an arc up to y 8.", "stuck in Soldier",
			"stuck in HurtCollider", "stuck in Wooden target", ": sound splash at", ": sound fly-by at", "removed, alpha 0.5", ": HUD controls: ARCHERY" })
		{
			Assert.Contains(log, l => l.Contains(part));
		}
		Assert.Equal("544: quit", log[log.Count - 1]);
	}
}
