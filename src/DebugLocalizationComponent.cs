/*
 * Adds a Loc tab with a button per loaded locale to switch language, a button to revert to the
 * environment locale, and a button to reload localization from the web, all shown only after
 * loading finishes.
 */
using UnityEngine;
using System.Collections;

public class DebugLocalizationComponent : DebugMenuComponent
{
	private Localization localization;
	private Vector2 scroll;

	/// <summary>
	/// Waits frame by frame until loading finishes before it looks up the Localization instance
	/// that the buttons call.
	/// </summary>
	private IEnumerator Start()
	{
		TabName = "Loc";

		while(!Localization.loadingFinished)
			yield return null;
		
		localization = FindObjectOfType<Localization>();
	}

	public override void DrawGUI()
	{
		scroll = GUILayout.BeginScrollView(scroll);

		GUILayout.BeginVertical();
		if(Localization.loadingFinished)
		{
			foreach(var locale in Localization.currentIndex.locales)
			{
				if(GUILayout.Button(locale.language + " (" + locale.country + ")", GUILayout.MinHeight(80)))
				{
					localization.ChangeLanguage(locale);
				}
			}

			if(GUILayout.Button("Revert to default (" + Localization.currentIndex.environmentLocale.language
				+ " (" + Localization.currentIndex.environmentLocale.country + "))", GUILayout.MinHeight(80)))
			{
				localization.ChangeLanguage(Localization.currentIndex.environmentLocale);
			}
		}
		else
			GUILayout.Label("Loading Localization...");

		GUILayout.EndVertical();
		GUILayout.EndScrollView();

		GUILayout.Space(10);

		// Checked first, so the button is not drawn at all while loading.
		if(Localization.loadingFinished && GUILayout.Button("Download from Game Localizer", GUILayout.MinHeight(60)))
		{
			localization.ForceWebReload(null);
		}
	}
}
