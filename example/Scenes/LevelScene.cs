// Scene "level": a level's flow as the game's levels use it (jobs 1 and 2): the intro level screen, a LevelFlowSegment,
// CheckpointChecker, FirstPlayScreen with an intro cutscene, attack-wave segments (Pass with a Checkpoint, PassRespawn
// where its retry respawns the player), ClearCheckpoint, the outro, GameCompleteScreen and ExitScreen; the buttons Start,
// Menu (a segment to the pause menu), the menu's Retry (to CheckpointChecker) and Quit (to ExitScreen), and Again (from
// ExitScreen, which stays where quitting is ignored); the cheat keys O (skip cutscene) and P (instant win).
// The log tells each screen entered and the flow events.
using System.Collections.Generic;
using UnityEngine;
using B = Build;

public static class LevelScene
{
	/// <summary>An attack-wave segment (no waves yet) that places the player at z and ends after completionDelay.</summary>
	private static SimpleAttackWaveSegment Segment(string name, Transform flow, float z, float completionDelay, bool onlyForRespawn = false)
	{
		Transform start = B.Object(name + "Start", flow, new Vector3(0f, 0f, z)).transform;
		return B.Screen<SimpleAttackWaveSegment>(name, flow, "waves", new List<AttackWave>(), "desiredPosition", start, "completionDelay", completionDelay,
			"onlyForRespawn", onlyForRespawn);
	}

	public static void Build()
	{
		PlayerPrefab.Level();
		B.Object("FlowLog").AddComponent<EventLog>().On<CheckpointReachedEvent>(e => "checkpoint reached " + e.Identifier)
			.On<CheckPointSpawnEvent>(e => "checkpoint spawn " + e.Identifier).On<QuitGameEvent>(e => "quit game")
			.On<GameCompleteEvent>(e => "game complete, delay " + e.delay + " duration " + e.duration);
		B.Object("Cheats").AddComponent<DebugCheatComponent>();

		Transform flow = B.Object("Flow").transform;
		IS_IntroLevel intro = B.Screen<IS_IntroLevel>("IntroLevel", flow);
		LevelFlowSegment start = B.Screen<LevelFlowSegment>("LevelStart", flow);
		CheckpointChecker checker = B.Screen<CheckpointChecker>("CheckpointChecker", flow);
		FirstPlayScreen firstPlay = B.Screen<FirstPlayScreen>("FirstPlay", flow);
		GenericCutscene cutscene = B.Screen<GenericCutscene>("IntroCutscene", flow, "duration", 10f);
		SimpleAttackWaveSegment beach = Segment("Beach", flow, 0f, 20f);
		SimpleAttackWaveSegment pass = Segment("Pass", flow, 20f, 3f);
		B.Add<Checkpoint>(pass.gameObject, "CheckpointName", "Pass");
		SimpleAttackWaveSegment passRespawn = Segment("PassRespawn", flow, 20f, 3f, true);
		ClearCheckpoint clear = B.Screen<ClearCheckpoint>("ClearCheckpoint", flow);
		SimpleAttackWaveSegment ships = Segment("Ships", flow, 40f, 3f);
		OutroSegment outro = B.Screen<OutroSegment>("Outro", flow, "duration", 1.5f, "gameCompleteDelay", 0.5f);
		GameObject completeGui = B.Object("GameCompleteGUI");
		completeGui.SetActive(false);
		GameCompleteScreen complete = B.Screen<GameCompleteScreen>("GameComplete", flow, "gui", completeGui);
		ExitScreen exit = B.Screen<ExitScreen>("Exit", flow);
		GameObject pauseGui = B.Object("PauseGUI");
		pauseGui.SetActive(false);
		GUIInterfaceScreen pause = B.Screen<GUIInterfaceScreen>("PauseMenu", flow, "gui", pauseGui);

		intro.panel.AddOutputSlot("Next", start);
		start.panel.AddOutputSlot("Next", checker);
		checker.panel.AddOutputSlot("Next", firstPlay);
		checker.panel.AddOutputSlot("Pass", passRespawn);
		firstPlay.panel.AddOutputSlot("Intro", cutscene);
		firstPlay.panel.AddOutputSlot("Skip", beach);
		cutscene.panel.AddOutputSlot("Next", beach);
		beach.panel.AddOutputSlot("Next", pass);
		pass.panel.AddOutputSlot("Next", clear);
		passRespawn.panel.AddOutputSlot("Next", clear);
		clear.panel.AddOutputSlot("Next", ships);
		ships.panel.AddOutputSlot("Next", outro);
		outro.panel.AddOutputSlot("Next", complete);
		complete.panel.AddOutputSlot("Next", exit);
		pause.panel.AddOutputSlot("Retry", checker);
		pause.panel.AddOutputSlot("Quit", exit);
		exit.panel.AddOutputSlot("Retry", checker);
		B.Add<Spaghetti.StateMachineRunner>(flow.gameObject, "entry", intro);

		// The buttons, their onClick set as in the inspector: each screen takes the event only while it is active.
		Transform hud = B.Object("HUD").transform;
		B.Button("StartButton", hud, () => intro.SendEvent("Next", true));
		B.Button("AgainButton", hud, () => exit.SendEvent("Retry", true));
		SimpleAttackWaveSegment[] segments = { beach, pass, passRespawn, ships };
		foreach(SimpleAttackWaveSegment segment in segments) segment.panel.AddOutputSlot("Menu", pause);
		B.Button("MenuButton", hud, () => { foreach(SimpleAttackWaveSegment segment in segments) segment.SendEvent("Menu", true); });
		B.Button("RetryButton", pauseGui.transform, () => pause.SendEvent("Retry"));
		B.Button("QuitButton", pauseGui.transform, () => pause.SendEvent("Quit"));
	}
}
