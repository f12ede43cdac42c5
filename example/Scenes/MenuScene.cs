// Scene "menu": the menu flow (mission select with four missions, controls, quit confirmation, a loading screen with the
// loading popup), a small level (a tutorial popup on its segment, an outro that completes the mission) and back, the popup,
// notifier and score HUD (jobs 12 to 15).
using System;
using System.Collections.Generic;
using UnityEngine;
using B = Build;

public static class MenuScene
{
	private static SerializedString Text(string key)
	{
		SerializedString s = new SerializedString();
		// Each text points at the "text" sheet with the given key.
		B.Set(s, "sheet", "text", "key", key);
		return s;
	}

	/// <summary>A TriggerPopupOnState showing that popup type with the body's text, without header or parameters, when the screen activates.</summary>
	private static void Popup(InterfaceScreen screen, PopUp.Type type, string body)
	{
		// One empty array serves all three parameter fields.
		TriggerPopupOnState.ReplaceParameter[] none = new TriggerPopupOnState.ReplaceParameter[0];
		B.Add<TriggerPopupOnState>(screen.gameObject, "interfaceScreen", screen, "popupType", type, "popupHeader", new SerializedString(), "popupBody", Text(body),
			"popupWebPlayerBody", new SerializedString(), "headerParameters", none, "bodyWebParameters", none, "bodyParameters", none);
	}

	private static UILabel Label(string name, Transform parent, StringItem text = null)
	{
		UILabel label = B.Add<UILabel>(B.Object(name, parent));
		// text may be null; ScoreLabel is given a localized item instead.
		label.text = text;
		return label;
	}

	/// <summary>A button with a label.</summary>
	private static UIButton Button(string name, Transform parent, EventDelegate.Callback onClick)
	{
		UIButton button = B.Button(name, parent, onClick);
		// The child "Label" is what the popup status finds through GetComponentInChildren.
		Label("Label", button.transform);
		return button;
	}

	private static UIToggle Toggle(string name, Transform parent)
	{
		GameObject go = B.Object(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIButton>();
		return go.AddComponent<UIToggle>();
	}

	private static string Shown(GameObject go, UILabel label)
	{
		// A label under an inactive object reports "-", so the title shows only while the mission
		// GUI is active.
		return go.activeInHierarchy ? label.text.Value : "-";
	}

	public static void Build()
	{
		// Each On returns something that accepts the next On, so one log covers the selection and
		// all three popup answers.
		B.Object("SelectionLog").AddComponent<EventLog>().On<MissionSelectedEvent>(e => "mission selected " + e.selectedMission.MissionId)
			.On<PopupCloseEvent>(e => "popup answer: close").On<PopupCancelEvent>(e => "popup answer: cancel").On<PopupConfirmEvent>(e => "popup answer: confirm");
		B.Object("Localization").AddComponent<Localization>();
		Transform ui = B.Object("UI Root").transform;

		// The popup: body, tutorial toggle and three buttons; Return answers it like its default button.
		GameObject popupGo = B.Object("Popup", ui);
		popupGo.AddComponent<UIPanel>();
		PopUp popup = popupGo.AddComponent<PopUp>();
		GameObject dialog = B.Object("Dialog", popupGo.transform);
		UILabel body = Label("Body", dialog.transform);
		UIToggle tick = Toggle("TutorialToggle", dialog.transform);
		UIButton cancel = Button("ButtonCancel", dialog.transform, popup.Cancel);
		UIButton close = Button("ButtonClose", dialog.transform, popup.Close);
		UIButton confirm = Button("ButtonConfirm", dialog.transform, popup.Confirm);
		B.Set(popup, "popupGameObject", dialog, "bodyLabel", body, "tutorialToggle", tick, "buttonCancel", cancel,
			"buttonClose", close, "buttonConfirm", confirm, "closePopupKeys", new KeyCode[] { KeyCode.Return });
		Status.Watch("popup", () =>
		{
			// Active buttons are appended as [name 'label'], with the label part left out when the
			// label's text is null, and the tick state comes last only if the toggle is shown.
			if(!dialog.activeSelf) return "hidden";
			string shown = body.text.Value;
			foreach(UIButton b in new[] { cancel, close, confirm })
			{
				if(!b.gameObject.activeSelf) continue;
				StringItem label = b.GetComponentInChildren<UILabel>().text;
				shown += " [" + b.name + (label == null ? "" : " '" + label.Value + "'") + "]";
			}
			return shown + (tick.gameObject.activeSelf ? " tick " + (tick.value ? "on" : "off") : "");
		});
		Status.Watch("time", () => Time.timeScale == 0f ? "paused" : "running");
		Status.Watch("option ShowTutorial", () => Options.Manager.Get<Options.ShowTutorial>().Value.ToString());

		// The notifier slides its label in and out.
		GameObject notifierGo = B.Object("Notifier", ui);
		UIAnimationPlayer slide = B.Add<UIAnimationPlayer>(notifierGo, "duration", 0.3f);
		UILabel notice = Label("Label", notifierGo.transform);
		B.Add<Notifier>(notifierGo, "animationPlayer", slide, "label", notice);
		// The notice is reported only when the slide sits exactly at position 1; partway in or out
		// gives "-".
		Status.Watch("notice", () => slide.position == 1f ? notice.text.Value : "-");

		// The score HUD: "Score: {score}" and the increment.
		GameObject scoreGo = B.Object("Score", ui);
		// The score label takes its text from the "hud_score" key.
		UILabel score = Label("ScoreLabel", scoreGo.transform, new Localization.LocalizedStringItem("text", "hud_score"));
		UILabel increment = Label("Increment", scoreGo.transform);
		B.Add<UIAnimationPlayer>(increment.gameObject, "duration", 0.2f);
		B.Add<ScoreUpdater>(scoreGo, "scoreLabel", score, "incrementLabel", increment);
		Status.Watch("score", () => score.text.Value + " " + increment.text.Value);

		// The flow's screens and their GUI.
		Transform flow = B.Object("Flow").transform;
		GameObject selectGui = B.Object("MissionSelectGUI", ui);
		GameObject controlsGui = B.Object("ControlsGUI", ui);
		GameObject quitGui = B.Object("QuitGUI", ui);
		// All three GUIs start inactive.
		foreach(GameObject gui in new[] { selectGui, controlsGui, quitGui }) gui.SetActive(false);
		GUIInterfaceScreen select = B.Screen<GUIInterfaceScreen>("MissionSelect", flow, "gui", selectGui);
		ControlsScreen controls = B.Screen<ControlsScreen>("Controls", flow, "gui", controlsGui);
		ConfirmationScreen quit = B.Screen<ConfirmationScreen>("Quit", flow, "gui", quitGui);
		B.Set(quit, "popupMessage", Text("popup_quit_body"), "cancelButtonLabel", Text("popup_button_cancel"),
			"closeButtonLabel", Text("popup_button_close"), "confirmButtonLabel", Text("popup_button_confirm"));
		ExitScreen exit = B.Screen<ExitScreen>("Exit", flow);
		GenericCutscene level = B.Screen<GenericCutscene>("Level", flow, "duration", 2f);
		// The tutorial popup appears 0.5 s into the 2 s level, with "keys" in its body replaced by
		// "WASD".
		B.Add<TriggerPopupOnState>(level.gameObject, "timeOffset", 0.5f, "interfaceScreen", level,
			"popupHeader", Text("tutorial_move_header"), "popupBody", Text("tutorial_move_body"), "popupWebPlayerBody", new SerializedString(),
			"headerParameters", new TriggerPopupOnState.ReplaceParameter[0], "bodyWebParameters", new TriggerPopupOnState.ReplaceParameter[0],
			"bodyParameters", new[] { new TriggerPopupOnState.ReplaceParameter { paramater = "keys", to = "WASD" } });
		OutroSegment outro = B.Screen<OutroSegment>("Outro", flow, "duration", 1f);
		outro.gameObject.AddComponent<SetMissionCompleted>();
		Popup(outro, PopUp.Type.Alert, "outro_complete_body");
		InterfaceScreen loading = B.Screen<InterfaceScreen>("Loading", flow);
		// Loading gets no output slots, so the flow stays on it once entered.
		Popup(loading, PopUp.Type.Loading, "popup_loading_body");
		select.panel.AddOutputSlot("Play", level);
		select.panel.AddOutputSlot("Load", loading);
		select.panel.AddOutputSlot("Controls", controls);
		select.panel.AddOutputSlot("Quit", quit);
		controls.panel.AddOutputSlot("Back", select);
		quit.panel.AddOutputSlot("Confirm", exit);
		quit.panel.AddOutputSlot("Cancel", select);
		// Cancel and Close both lead back to mission select; only Confirm reaches exit.
		quit.panel.AddOutputSlot("Close", select);
		level.panel.AddOutputSlot("Next", outro);
		outro.panel.AddOutputSlot("Next", select);
		B.Add<Spaghetti.StateMachineRunner>(flow.gameObject, "entry", select);

		// Each event name must equal an output slot name above, such as "Play" for the level.
		Button("Play", selectGui.transform, () => select.SendEvent("Play"));
		Button("ControlsButton", selectGui.transform, () => select.SendEvent("Controls"));
		Button("QuitButton", selectGui.transform, () => select.SendEvent("Quit"));
		Button("LoadButton", selectGui.transform, () => select.SendEvent("Load"));
		Button("Back", controlsGui.transform, () => controls.SendEvent("Back"));

		// The mission selector: tiles made from a prefab in a centred scroll list, a toggle per mission.
		GameObject tile = B.Object("Tile");
		B.Add<UITexture>(tile, "_baseMaterial", new Material(new Shader()));
		tile.AddComponent<MissionInfoContainer>();
		// Tile and Lock become prefabs that the selector instantiates into the grid.
		Host.MakePrefab(tile);
		GameObject padlock = B.Object("Lock");
		Host.MakePrefab(padlock);
		GameObject scroll = B.Object("ScrollView", selectGui.transform);
		UICenterOnChild centre = scroll.AddComponent<UICenterOnChild>();
		UIGrid grid = B.Add<UIGrid>(B.Object("Grid", scroll.transform), "cellOffset", new Vector2(300f, 0f));
		UILabel title = Label("Title", selectGui.transform);
		MissionInfo[] missions = new MissionInfo[4];
		for(int i = 0; i < 4; i++)
		{
			missions[i] = new MissionInfo();
			// The Ids run from 1 to 4, and only Id 1 is always available. Each mission gets its
			// own toggle, Toggle1 to Toggle4.
			B.Set(missions[i], "missionId", (MissionInfo.Id)(i + 1), "alwaysAvailable", i == 0, "toggle", Toggle("Toggle" + (i + 1), selectGui.transform));
		}
		MissionSelector selector = B.Add<MissionSelector>(B.Object("MissionSelector", selectGui.transform), "scrollGrid", grid,
			"centerOnChild", centre, "levelPrefab", tile, "lockPrefab", padlock, "titleLabel", title, "grayShader", new Shader(), "elements", missions);
		Status.Watch("title", () => Shown(selectGui, title));
		Status.Watch("tiles", () =>
		{
			string shown = "";
			// Instantiated copies carry "(Clone)" in their name, so a tile counts as locked when a
			// lock instance sits among its children.
			foreach(Transform t in grid.transform) shown += t.name + (t.Find("Lock(Clone)") != null ? " locked" : "") + " at x=" + t.localPosition.x + "; ";
			return shown;
		});
		// Each mission prints as its Id number plus its state, for example "1 open done" or "3
		// locked".
		Status.Watch("saved progress", () => string.Join(", ", Array.ConvertAll(missions, m => (int)m.MissionId + (m.Unlocked ? " open" : " locked") + (m.Completed ? " done" : ""))));
	}
}
