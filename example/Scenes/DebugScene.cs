// Scene "debug": the debug menu (Cheats, Loc, Social), DebugLines, MouseHider and MouseManagement, the web page's
// parameters and a JSReceiver, a RangeSystem with a sleeper (jobs 16 to 19). The log shows what the GUI draws,
// the time scale and the cursor whenever they change (the GUI sampled every 10 frames).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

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
		GameObject menuObject = global::Build.Object("Debug Menu");
		DebugMenuComponent[] tabs = { menuObject.AddComponent<DebugCheatComponent>(), menuObject.AddComponent<DebugLocalizationComponent>(),
			menuObject.AddComponent<DebugSocialComponent>() };
		global::Build.Add<DebugMenu>(menuObject, "debugMenus", tabs, "versionStyle", new GUIStyle());
		menuObject.AddComponent<DebugLines>();
		Status.Watch("time scale", () => Time.timeScale);
		Status.Watch("cursor", () => Screen.showCursor ? "shown" : "hidden");
		UIPanel.hideUI = false;
		Status.Watch("HUD hidden", () => UIPanel.hideUI);
		Status.Watch("GUI", () => Time.frameCount % 10 == 0 ? gui = Drawn() : gui);

		MouseScene.Build();
		global::Build.Object("Mouse Hider").AddComponent<MouseHider>();

		global::Build.Object("Page").AddComponent<ParameterGetter>().StartCoroutine(ReadParameters());
		JSReceiver receiver = JSReceiver.Create(answer => Debug.Log("JSReceiver got: " + answer));
		Application.ExternalCall("askName", receiver.name, JSReceiver.RESPONSE_FUNCTION_NAME);

		global::Build.Object("Range System").AddComponent<RangeSystem>();
		global::Build.Add<Sleeper>(global::Build.Object("Sleeper", null, new Vector3(0f, 0f, 8f)), "sleepRange", 4f);
		Transform player = PlayerPrefab.Spawn(Vector3.zero);
		global::Build.Add<RangeBase>(player.gameObject, "activator", true);
		player.gameObject.AddComponent<AnimationDebugger>();
		Status.scene = () => "player at " + player.position;
	}

	/// <summary>The texts drawn, without places, textures and repeats.</summary>
	private static string Drawn()
	{
		List<string> texts = Host.guiDrawn.Where(l => !l.StartsWith("DrawTexture")).Select(l => l.Split(" @ ")[0].Replace('\n', ' ')).ToList();
		return string.Join(" | ", texts.Where((t, i) => i == 0 || t != texts[i - 1]));
	}

	private static IEnumerator ReadParameters()
	{
		yield return null;
		Debug.Log("level before the page answers: " + ParameterGetter.GetParameter("level", "none"));
		yield return ParameterGetter.WaitForParameters();
		Debug.Log("level after: " + ParameterGetter.GetParameter("level", "none"));
	}
}
