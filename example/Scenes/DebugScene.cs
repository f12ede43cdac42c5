// Scene "debug": the debug menu (Cheats, Loc, Social), DebugLines, MouseHider and MouseManagement, the web page's
// parameters and a JSReceiver, a RangeSystem with a sleeper (jobs 16 to 19). The log shows what the GUI draws,
// the time scale and the cursor whenever they change (sampled every 10 frames).
using System.Collections;
using System.Linq;
using UnityEngine;

public static class DebugScene
{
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
		DebugMenu menu = global::Build.Add<DebugMenu>(menuObject, "debugMenus", tabs, "versionStyle", new GUIStyle());
		menuObject.AddComponent<DebugLines>();
		menu.StartCoroutine(Watch());

		MouseScene.Build();
		global::Build.Object("Mouse Hider").AddComponent<MouseHider>();

		global::Build.Object("Page").AddComponent<ParameterGetter>().StartCoroutine(ReadParameters());
		JSReceiver receiver = JSReceiver.Create(answer => Debug.Log("JSReceiver got: " + answer));
		Application.ExternalCall("askName", receiver.name, JSReceiver.RESPONSE_FUNCTION_NAME);

		global::Build.Object("Range System").AddComponent<RangeSystem>();
		global::Build.Add<Sleeper>(global::Build.Object("Sleeper", null, new Vector3(0f, 0f, 8f)), "sleepRange", 4f);
	}

	private static IEnumerator ReadParameters()
	{
		yield return null;
		Debug.Log("level before the page answers: " + ParameterGetter.GetParameter("level", "none"));
		yield return ParameterGetter.WaitForParameters();
		Debug.Log("level after: " + ParameterGetter.GetParameter("level", "none"));
	}

	private static IEnumerator Watch()
	{
		string last = null;
		while(true)
		{
			string now = "time scale " + Time.timeScale + ", cursor " + (Screen.showCursor ? "shown" : "hidden") + ", GUI: "
				+ string.Join(" | ", Host.guiDrawn.Select(l => l.Split(" @ ")[0]).Distinct());
			if(Time.frameCount % 10 == 0 && now != last) Debug.Log(last = now);
			yield return null;
		}
	}
}
