using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ArrowTests
{
	private static List<string> Run(string scene, params string[] input)
	{
		List<string> log = new List<string>();
		Host.logWriter = log.Add;
		new Player(scene, input).Run();
		Host.logWriter = System.Console.WriteLine;
		return log;
	}

	[Fact]
	public void SegmentCutsceneAndTimerVolleysFireOneArrowPerZoneThatHurtsSticksSplashesAndFades()
	{
		List<string> log = Run("arrows", "100 hold D", "140 release D", "600 wait");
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
