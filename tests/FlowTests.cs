/*
 * Checks the screen flow in two ways. One runs the level scene on input lines and compares the
 * ordered screen and game lines. The other wires a few screens into a StateMachineRunner with Load
 * and Screen, then sends events and compares the names that are logged. NewSession empties the
 * statics that FlowEvents and FirstPlayScreen keep across scenes and turns off both debug switches
 * before every run; otherwise one test's visits would carry over into the next.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FlowTests
{
	/// <summary>A new session: the flow's statics (kept across scenes, as in the game) start empty.</summary>
	private static void NewSession()
	{
		// The dictionaries are cleared through IDictionary, so their key and value types need not
		// be named here; activated must stay a HashSet<string>, or the cast throws.
		BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
		((IDictionary)typeof(FlowEvents).GetField("lastEvents", flags).GetValue(null)).Clear();
		((IDictionary)typeof(FlowEvents).GetField("lastTimes", flags).GetValue(null)).Clear();
		((HashSet<string>)typeof(FirstPlayScreen).GetField("activated", flags).GetValue(null)).Clear();
		GenericCutscene.DebugSkip = GameScreen.DebugWin = false;
	}

	private static List<string> Run(params string[] input)
	{
		NewSession();
		return PlayerTests.Run("level", input);
	}

	/// <summary>The screens entered, in order, with the lines the game and the scene log between them.</summary>
	private static string Flow(List<string> log)
	{
		// Status lines are dropped and each remaining line loses its leading number, so "40:
		// screen Beach" becomes "screen Beach".
		List<string> shown = log.FindAll(l => !l.Contains(": status: "));
		return string.Join("\n", shown.ConvertAll(l => l.Substring(l.IndexOf(' ') + 1)));
	}

	[Fact]
	public void Job1_TheFlowRunsFromTheIntroLevelThroughItsScreensToTheExit()
	{
		List<string> log = Run("10 tap StartButton", "40 hold O", "41 release O", "70 tap MenuButton", "75 tap RetryButton", "100 hold P", "101 release P",
			"200 hold P", "201 release P");
		// Retrying from the pause menu before Pass is reached goes back through CheckpointChecker
		// and FirstPlay to Beach, with no respawn.
		Assert.Equal(string.Join("\n", "screen IntroLevel", "Zo, klaar.", "screen LevelStart", "screen CheckpointChecker", "screen FirstPlay",
			"screen IntroCutscene", "screen Beach", "screen PauseMenu", "screen CheckpointChecker", "screen FirstPlay", "screen Beach",
			"screen Pass", "checkpoint reached Pass", "Clear checkpoint!!!", "screen Ships", "screen Outro", "game complete, delay 0.5 duration 1.5",
			"screen GameComplete", "screen Exit", "quit game", "quit"), Flow(log));
		Assert.Contains("40: screen Beach", log);
		Assert.Contains("100: screen Pass", log);
		Assert.Contains("200: screen Outro", log);
		Assert.Contains("245: screen GameComplete", log);
		Assert.Contains("275: screen Exit", log);
		// Two seconds in, the player still stands at the origin of Beach.
		Assert.Contains("60: status: t=2.0 screen Beach player (0.0, 0.0, 0.0) health 100 enemies 0", log);
	}

	[Fact]
	public void Job2_RetryGoesToTheCheckpointAndRespawnsUnlessClearedOrQuitAfterIt()
	{
		List<string> log = Run("0 editor", "10 tap StartButton", "20 hold O", "21 release O", "30 hold P", "31 release P", "32 hold W", "55 release W",
			"70 tap MenuButton", "72 tap RetryButton", "180 tap MenuButton", "182 tap RetryButton", "190 hold P", "191 release P", "200 tap MenuButton",
			"202 tap QuitButton", "210 tap AgainButton", "220 hold P", "221 release P", "230 tap MenuButton", "232 tap RetryButton");
		string flow = Flow(log);
		// Once Pass is reached, retry spawns the player there.
		Assert.Contains("screen PauseMenu\nscreen CheckpointChecker\ncheckpoint spawn Pass\nscreen PassRespawn\n", flow);
		// After the clear, retry starts over at Beach.
		Assert.Contains("Clear checkpoint!!!\nscreen Ships\nscreen PauseMenu\nscreen CheckpointChecker\nscreen FirstPlay\nscreen Beach\n", flow);
		// Quitting also forgets the checkpoint: the next play starts at Beach, and only a new
		// arrival at Pass makes retry spawn there again.
		Assert.Contains("screen Exit\nquit game\nscreen CheckpointChecker\nscreen FirstPlay\nscreen Beach\n"
			+ "screen Pass\ncheckpoint reached Pass\nscreen PauseMenu\nscreen CheckpointChecker\ncheckpoint spawn Pass\nscreen PassRespawn", flow);
		// Two spawns, one for each retry made with a checkpoint held.
		Assert.Equal(2, log.FindAll(l => l.EndsWith("checkpoint spawn Pass")).Count);
		Assert.Contains("60: status: t=2.0 screen Pass player (0.0, 0.0, 22.9) health 100 enemies 0", log);
		Assert.Contains("90: status: t=3.0 screen PassRespawn player (0.0, 0.0, 20.0) health 100 enemies 0", log);
		// Respawning leaves a single character, not one per spawn.
		Assert.Single(Object.FindObjectsOfType<CharacterRoot>());
	}

	private static T Screen<T>(string name, List<string> log) where T : InterfaceScreen
	{
		// Each activation of the screen appends its object name to the log, so the list records
		// every entry, repeats included.
		T screen = Build.Object(name).AddComponent<T>();
		screen.onActivated += s => log.Add(s.name);
		return screen;
	}

	/// <summary>Loads a flow from its entry, logging the screens entered and the game's lines.</summary>
	private static List<string> Load(System.Action<List<string>, Spaghetti.StateMachineRunner> build)
	{
		// Load starts from an empty host and session and builds the flow inside the loading
		// callback; the single Step lets the runner enter its entry screen before the test sends
		// any events.
		Host.Reset();
		NewSession();
		List<string> log = new List<string>();
		// Lines lose their leading number, the same way Flow strips them.
		Host.logWriter = l => log.Add(l.Substring(l.IndexOf(' ') + 1));
		Host.Load(() => build(log, Build.Object("Flow").AddComponent<Spaghetti.StateMachineRunner>()));
		Host.Step();
		return log;
	}

	[Fact]
	public void ACheckpointWithoutItsOutputGoesNextUntoldAndClearingNoCheckpointMovesOn()
	{
		PlayableSegment segment = null;
		List<string> spawns = new List<string>();
		System.Action<CheckPointSpawnEvent> heard = e => spawns.Add(e.Identifier);
		// Subscribe is called on the type itself, so the handler is removed before the asserts
		// rather than left in place for later tests.
		GameEvents.Subscribe(heard);
		List<string> log = Load((l, runner) =>
		{
			ClearCheckpoint clear = Screen<ClearCheckpoint>("Clear", l);
			segment = Screen<PlayableSegment>("Segment", l);
			// The checkpoint's name matches no output on the checker, which offers only Next and
			// Pass.
			Build.Add<Checkpoint>(segment.gameObject, "CheckpointName", "Elsewhere");
			CheckpointChecker checker = Screen<CheckpointChecker>("Checker", l);
			clear.panel.AddOutputSlot("Next", segment);
			segment.panel.AddOutputSlot("Next", checker);
			checker.panel.AddOutputSlot("Next", Screen<InterfaceScreen>("Start", l));
			checker.panel.AddOutputSlot("Pass", Screen<InterfaceScreen>("Pass", l));
			Build.Set(runner, "entry", clear);
		});
		segment.SendEvent("Next");
		GameEvents.Unsubscribe(heard);
		// The checker goes on to Start untold: no spawn event is heard.
		Assert.Equal(new[] { "Clear checkpoint!!!", "Segment", "Checker", "Start" }, log);
		Assert.Empty(spawns);
	}

	[Fact]
	public void FirstPlayScreensTakeOutput0OnTheFirstVisitOfTheirNameAnd1After()
	{
		InterfaceScreen back = null;
		List<string> log = Load((l, runner) =>
		{
			FirstPlayScreen a = Screen<FirstPlayScreen>("A", l);
			FirstPlayScreen b = Screen<FirstPlayScreen>("B", l);
			back = Screen<InterfaceScreen>("Back", l);
			InterfaceScreen end = Screen<InterfaceScreen>("End", l);
			a.panel.AddOutputSlot("First", b);
			a.panel.AddOutputSlot("Again", end);
			b.panel.AddOutputSlot("First", back);
			b.panel.AddOutputSlot("Again", end);
			back.panel.AddOutputSlot("Next", a);
			Build.Set(runner, "entry", a);
		});
		back.SendEvent("Next");
		// A takes its first output on the first visit, and so does B; Back then sends the flow to
		// A again, which now takes Again to End.
		Assert.Equal(new[] { "A", "B", "Back", "A", "End" }, log);
	}

	[Fact]
	public void EventsOnlyWhileActiveAreDroppedElsewhereUnknownOnesStayAndTheInstantWinWaitsForAGameScreen()
	{
		InterfaceScreen start = null, left = null;
		GameScreen game = null;
		List<string> log = Load((l, runner) =>
		{
			start = Screen<InterfaceScreen>("Start", l);
			left = Screen<InterfaceScreen>("Left", l);
			game = Screen<GameScreen>("Game", l);
			start.panel.AddOutputSlot("Next", game);
			left.panel.AddOutputSlot("Next", game);
			game.panel.AddOutputSlot("Next", Screen<InterfaceScreen>("Won", l));
			Build.Set(runner, "entry", start);
		});
		// Sent with true to Left, which is not active, the event is dropped: no Game line follows.
		left.SendEvent("Next", true);
		// Back is not an output of Start, so it only logs an error and Start stays active.
		start.SendEvent("Back");
		GameScreen.DebugWin = true;
		// Start is not a GameScreen, so the win waits.
		Host.Step();
		Assert.Equal(new[] { "Start", "Error: No output slot Back on Start" }, log);
		start.SendEvent("Next");
		Host.Step();
		Assert.Equal(new[] { "Start", "Error: No output slot Back on Start", "Game", "Won" }, log);
		// Reaching Game used the switch and turned it off.
		Assert.False(GameScreen.DebugWin);
	}
}
