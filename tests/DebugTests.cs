/*
 * Runs the debug scene on input lines or example input files and checks its log: page parameters
 * and the page's answers, pausing through the menu, the cursor, a sleeper's range, rage and
 * cheats, and the animation debugger. Run resets ParameterGetter's ready flag and its two private
 * static stores by reflection before handing over to PlayerTests.Run, so a test never sees
 * parameters read in an earlier one.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DebugTests
{
	// A page is read once a run of the game: its statics start afresh for each run here.
	private static List<string> Run(params string[] input)
	{
		// The two stores are private statics, while ready is found with GetProperty's default
		// lookup, so it must stay a public property; a renamed member makes the lookup return null
		// and the SetValue call throw.
		BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
		typeof(ParameterGetter).GetProperty("ready").SetValue(null, false);
		typeof(ParameterGetter).GetField("_urlParameters", statics).SetValue(null, null);
		typeof(ParameterGetter).GetField("_parameters", statics).SetValue(null, new Dictionary<string, string>());
		return PlayerTests.Run("debug", input);
	}

	[Fact]
	public void PageAnswerFillsParametersAfterAddressAndReceiverTakesOneAnswer()
	{
		List<string> log = Run(PlayerTests.InputFile("web"));
		Assert.Contains("1: level before the page answers: 1", log);
		Assert.Contains("19: [ParameterGetter] Received 'level': '5'", log);
		Assert.Contains("21: level after: 5", log);
		// Equal on the filtered list, rather than Contains, proves that the receiver took exactly
		// one answer.
		Assert.Equal(new[] { "29: JSReceiver got: Ann" }, log.FindAll(l => l.Contains("JSReceiver got")));
		// The receiver's name has a varying suffix, so only its start and end are matched: once
		// the receiver has taken its answer, a later message to it finds no object.
		Assert.Contains(log, l => l.StartsWith("39: Error: SendMessage: object JSReceiver_") && l.EndsWith(" not found!"));
	}

	[Fact]
	public void RepeatedKeysKeepTheLastValueEncodedSeparatorsStayInTheValueAndPairsWithTwoEqualsAreDropped()
	{
		// level appears twice in the address, bad and odd each have two '=', and the first answer
		// carries %26 and %3D inside its value.
		List<string> log = Run("1 url http://game/?level=1&bad=a=b&level=2", "20 page sendInitVariables name=Ann%26mode%3Deasy&odd=1=2", "25 page sendInitVariables name=Bo");
		// 2, not 1: a repeated key keeps its last value.
		Assert.Contains("1: level before the page answers: 2", log);
		// The encoded '&' and '=' come out decoded but do not split the pair, so one value holds
		// them both.
		Assert.Contains("19: [ParameterGetter] Received 'name': 'Ann&mode=easy'", log);
		Assert.Contains("24: [ParameterGetter] Received 'name': 'Bo'", log);
		Assert.DoesNotContain(log, l => l.Contains("parameter: bad") || l.Contains("Received 'odd"));
	}

	[Fact]
	public void HoldingThreeFingersOnAnOpenMenuPausesOnceSoOneCloseResumesTime()
	{
		List<string> log = Run(PlayerTests.InputFile("hold"));
		// Exactly three lines: one pause while the fingers stay down, and the single close
		// restores scale 1.
		Assert.Equal(new[] { "1: time scale: 1", "96: time scale: 0", "161: time scale: 1" }, log.FindAll(l => l.Contains("time scale")));
		Assert.Contains(log, l => l.StartsWith("100: GUI: Box:  | Button: Cheats"));
	}

	[Fact]
	public void SleeperHearsThePlayerEnterAndLeaveOnce()
	{
		List<string> log = Run(PlayerTests.InputFile("range"));
		// Exactly two lines: the sleeper hears each crossing once, and the enter comes before the
		// leave.
		Assert.Equal(2, log.FindAll(l => l.Contains("Sleeper hears Player(Clone)")).Count);
		Assert.True(log.FindIndex(l => l.EndsWith("Sleeper hears Player(Clone) enter")) < log.FindIndex(l => l.EndsWith("Sleeper hears Player(Clone) leave")));
	}

	[Fact]
	public void MenuPausesAndItsCheatsLocAndSocialTabsActOnTheGame()
	{
		List<string> log = Run(PlayerTests.InputFile("debug"));
		Assert.Contains("6: time scale: 0", log);
		Assert.Contains("20: HUD hidden: True", log);
		Assert.Contains("31: screen Fight", log);
		Assert.Contains("45: mission title: De landing", log);
		Assert.Contains(log, l => l.StartsWith("70: GUI: ") && l.Contains("TextArea: Request failed: Not signed in") && !l.Contains("Logout"));
		Assert.Contains("70: time scale: 1", log);
		Assert.Contains(log, l => l.Contains("Blood"));
		// No status line may show a health other than 100.
		Assert.DoesNotContain(log, l => l.Contains("status:") && l.Contains(" health ") && !l.Contains(" health 100 "));
		// Rage is logged only once, and it is already full.
		Assert.Equal(new[] { "165: rage 1.00" }, log.FindAll(l => l.Contains(": rage ")));
		Assert.Contains(log, l => l.StartsWith("201: special move Behead on Enemy"));
		Assert.Contains(log, l => l.StartsWith("90: GUI: Label: 30 FPS | Label: Current: Brain (AI_B_Melee_"));
		Assert.Contains("300: screenshots: BOSS_300.png", log);
		Assert.Contains("320: screen Won", log);
	}

	[Fact]
	public void CursorHidesWhileTheFightRunsAndShowsWhilePaused()
	{
		List<string> log = Run(PlayerTests.InputFile("cursor"));
		// The cursor alternates with each pause and resume, and it is never logged twice in a row
		// in the same state.
		Assert.Equal(new[] { "1: cursor: shown", "6: cursor: hidden", "31: cursor: shown", "41: cursor: hidden", "61: cursor: shown" }, log.FindAll(l => l.Contains("cursor")));
	}

	[Fact]
	public void AnimationDebuggerListsThePlayersStatesInTheEditorOnly()
	{
		Assert.Contains(Run(PlayerTests.InputFile("editor")), l => l.Contains("| Label: walk L: 00 W: "));
		// Without the editor input file, the same keys draw no state list.
		Assert.DoesNotContain(Run("5 hold O", "6 release O", "20 hold W", "40 release W"), l => l.Contains("states at weight 0"));
	}
}
