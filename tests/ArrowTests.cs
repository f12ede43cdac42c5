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
		Assert.Contains("55: Player notices a rain: yes, from (0.0, 1.0, -25.0)", log);
		Assert.Contains("117: arrow 3 down at (-2.1, 0.6, -0.5) after an arc up to y 8.4, stuck in Soldier", log);
		Assert.Contains("116: Soldier health: 75", log);
		Assert.Contains("276: arrow 8 down at (-0.6, 0.8, -0.4) after an arc up to y 8.5, stuck in HurtCollider", log);
		Assert.Contains("275: Player health: 75", log);
		Assert.Contains("139: arrow 5 down at (2.2, 0.5, -0.3) after an arc up to y 8.5, stuck in Wooden target", log);
		Assert.Contains("111: sound splash at (9.7, 0.5, -0.0)", log);
		Assert.Contains("220: arrow 2 removed, alpha 0.47", log);
		Assert.Contains("1: HUD controls: ARCHERY", log);
		Assert.Equal("544: quit", log[log.Count - 1]);
	}
}
