// Scene "debug" (jobs 16 to 19): the debug menu (Cheats, Loc, Social), DebugLines, MouseHider and MouseManagement, the
// web page's parameters and a JSReceiver, a RangeSystem with a sleeper and the player as activator; a flow of an intro
// cutscene and a fight segment that hides the mouse, spawning the player (with AnimationDebugger) and two enemies
// (with DebugShowCurrentBehaviour). The log shows the time scale, cursor, localized title, HUD switch, screenshots,
// rage and what the GUI draws whenever they change (the GUI sampled every 10 frames).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using B = Build;

public static class DebugScene
{
	private static string gui;

	/// <summary>A sleeper that says what it hears.</summary>
	public class Sleeper : RangeBase
	{
		public override void OnEnterRange(IRangeEntity other)
		{
			Debug.Log(name + " hears " + ((Component)other).name + " enter");
		}

		public override void OnExitRange(IRangeEntity other)
		{
			Debug.Log(name + " hears " + ((Component)other).name + " leave");
		}
	}

	public static void Build()
	{
		Page.Open();
		Host.absoluteURL = "";
		GameObject menuObject = B.Object("Debug Menu");
		DebugMenuComponent[] tabs = { menuObject.AddComponent<DebugCheatComponent>(), menuObject.AddComponent<DebugLocalizationComponent>(),
			menuObject.AddComponent<DebugSocialComponent>() };
		B.Add<DebugMenu>(menuObject, "debugMenus", tabs, "versionStyle", new GUIStyle());
		menuObject.AddComponent<DebugLines>();
		Status.Watch("time scale", () => Time.timeScale);
		Status.Watch("cursor", () => Screen.showCursor ? "shown" : "hidden");
		B.Object("Localization").AddComponent<Localization>();
		UILabel title = B.Object("Mission title").AddComponent<UILabel>();
		title.text = new Localization.LocalizedStringItem("text", "missionselect_mission01_name");
		Status.Watch("mission title", () => title.text.Value);
		UIPanel.hideUI = false;
		Status.Watch("HUD hidden", () => UIPanel.hideUI);
		B.Object("Rage log").AddComponent<EventLog>().On<RageChangedEvent>(e => "rage " + e.percentage.ToString("0.00"))
			.On<Rage.RageActivatedEvent>(e => "special move " + e.attackType + " on " + e.target.name);
		B.Object("Screenshots").AddComponent<ScreenshotTaker>();
		Status.Watch("screenshots", () => string.Join(", ", Host.screenshots));
		gui = "";
		Status.Watch("GUI", () => Time.frameCount % 10 == 0 ? gui = Drawn() : gui);

		MouseScene.Build();
		B.Object("Mouse Hider").AddComponent<MouseHider>();

		B.Object("Page").AddComponent<ParameterGetter>().StartCoroutine(ReadParameters());
		JSReceiver receiver = JSReceiver.Create(answer => Debug.Log("JSReceiver got: " + answer));
		Application.ExternalCall("askName", receiver.name, JSReceiver.RESPONSE_FUNCTION_NAME);

		B.Object("Range System").AddComponent<RangeSystem>();
		B.Add<Sleeper>(B.Object("Sleeper", null, new Vector3(-5f, 0f, 3f)), "sleepRange", 4f);

		NavMeshPrefab.Build();
		GameObject playerPrefab = PlayerPrefab.Build();
		B.Add<RangeBase>(playerPrefab, "activator", true);
		playerPrefab.AddComponent<AnimationDebugger>();
		playerPrefab.AddComponent<EnemyAttackPermissions>();
		PlayerPrefab.Level(playerPrefab);
		EnemyPrefab.Level();
		GameObject enemy = EnemyPrefab.Build();
		B.Add<DebugShowCurrentBehaviour>(enemy, "brain", enemy.GetComponentInChildren<AI_StatePrioritizer>());
		GameObject boats = B.Object("Boats");
		B.Object("Boat 1", boats.transform, new Vector3(-8f, 0f, -8f));
		B.Object("Boat 2", boats.transform, new Vector3(-2f, 0f, -8f));
		SpawnSet set = new SpawnSet();
		set.prefab = enemy;
		set.instancesPerSpawn = 2;
		AttackWave wave = new AttackWave();
		wave.spawnGroup = boats.AddComponent<SpawnGroup>();
		wave.spawnSets.Add(set);

		Transform flow = B.Object("Flow").transform;
		GenericCutscene intro = B.Screen<GenericCutscene>("Intro", flow, "duration", 20f);
		SimpleAttackWaveSegment fight = B.Screen<SimpleAttackWaveSegment>("Fight", flow, "desiredPosition", B.Object("Start", flow, new Vector3(-5f, 0f, -5f)).transform,
			"waves", new List<AttackWave> { wave }, "hideMouseInThisPhase", true, "completionDelay", 1f);
		InterfaceScreen won = B.Screen<InterfaceScreen>("Won", flow);
		intro.panel.AddOutputSlot("Next", fight);
		fight.panel.AddOutputSlot("Next", won);
		B.Add<Spaghetti.StateMachineRunner>(flow.gameObject, "entry", intro);
	}

	/// <summary>The texts drawn, without places, textures and repeats; AnimationDebugger's rows (layer, weight, time, name)
	/// one item each, those at weight 0 only counted.</summary>
	private static string Drawn()
	{
		List<string> texts = Host.guiDrawn.Where(l => !l.StartsWith("DrawTexture")).Select(l => l.Split(" @ ")[0].Replace('\n', ' ')).ToList();
		List<string> shown = new List<string>();
		int still = 0;
		for(int i = 0; i < texts.Count; i++)
		{
			if(texts[i].StartsWith("Label: L: "))
			{
				if(texts[i + 1] == "Label: W: 0.000") still++;
				else shown.Add("Label: " + texts[i + 3].Substring(7) + " " + texts[i].Substring(7) + " " + texts[i + 1].Substring(7) + " " + texts[i + 2].Substring(7));
				i += 3;
			}
			else if(i == 0 || texts[i] != texts[i - 1]) shown.Add(texts[i]);
		}
		if(still > 0) shown.Add(still + " more states at weight 0");
		return string.Join(" | ", shown);
	}

	/// <summary>A reader of the page's parameters: one before the page answers, one once it has (or the wait expired).</summary>
	private static IEnumerator ReadParameters()
	{
		yield return null;
		Debug.Log("level before the page answers: " + ParameterGetter.GetParameter("level", "none"));
		yield return ParameterGetter.WaitForParameters();
		Debug.Log("level after: " + ParameterGetter.GetParameter("level", "none"));
	}
}
