using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DebugTests
{
	// A page is read once a run of the game: its statics start afresh for each run here.
	private static List<string> Run(params string[] input)
	{
		BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
		typeof(ParameterGetter).GetProperty("ready").SetValue(null, false);
		typeof(ParameterGetter).GetField("_urlParameters", statics).SetValue(null, null);
		typeof(ParameterGetter).GetField("_parameters", statics).SetValue(null, new Dictionary<string, string>());
		List<string> log = new List<string>();
		Host.logWriter = log.Add;
		new Player("debug", input).Run();
		Host.logWriter = System.Console.WriteLine;
		return log;
	}

	[Fact]
	public void PageAnswerFillsParametersAfterAddressAndReceiverTakesOneAnswer()
	{
		List<string> log = Run("1 url http://game/?level=1&mode=hard", "20 page sendInitVariables level=5", "30 page askName Ann", "30 page askName Bob",
			"40 page askName Cy");
		Assert.Contains("1: level before the page answers: 1", log);
		Assert.Contains("19: [ParameterGetter] Received 'level': '5'", log);
		Assert.Contains("21: level after: 5", log);
		Assert.Equal(new[] { "29: JSReceiver got: Ann" }, log.FindAll(l => l.Contains("JSReceiver got")));
		Assert.Contains(log, l => l.StartsWith("39: Error: SendMessage: object JSReceiver_") && l.EndsWith(" not found!"));
	}

	[Fact]
	public void EncodedSeparatorsSplitTheAnswerAndPairsWithTwoEqualsAreDropped()
	{
		List<string> log = Run("1 url http://game/?level=1&bad=a=b", "20 page sendInitVariables name=Ann%26mode%3Deasy&odd=1=2");
		Assert.Contains("1: found url parameter: level -> 1", log);
		Assert.Contains("19: [ParameterGetter] Received 'mode': 'easy'", log);
		Assert.DoesNotContain(log, l => l.Contains("parameter: bad") || l.Contains("Received 'odd"));
	}

	[Fact]
	public void HoldingThreeFingersOnAnOpenMenuPausesOnceSoOneCloseResumesTime()
	{
		List<string> log = Run("5 touch 0 100 100", "5 touch 1 200 100", "5 touch 2 300 100", "150 lift 0", "150 lift 1", "150 lift 2", "160 hold I", "161 release I");
		Assert.Equal(new[] { "1: time scale: 1", "96: time scale: 0", "161: time scale: 1" }, log.FindAll(l => l.Contains("time scale")));
		Assert.Contains(log, l => l.StartsWith("100: GUI: Box:  | Button: Cheats"));
	}

	[Fact]
	public void SleeperHearsThePlayerEnterAndLeaveOnce()
	{
		List<string> log = Run("5 hold O", "6 release O", "30 hold W", "90 release W", "100 hold S", "170 release S");
		Assert.Equal(2, log.FindAll(l => l.Contains("Sleeper hears Player(Clone)")).Count);
		Assert.True(log.FindIndex(l => l.EndsWith("Sleeper hears Player(Clone) enter")) < log.FindIndex(l => l.EndsWith("Sleeper hears Player(Clone) leave")));
	}
}
