// The host's frame loop: loads a scene, applies the input file's lines on their frames, prints a status line once a second.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Player
{
	private readonly SortedDictionary<int, List<string[]>> input = new SortedDictionary<int, List<string[]>>();
	private readonly string scene;
	private int lastInputFrame;

	public Player(string scene, string[] lines)
	{
		this.scene = scene;
		foreach(string raw in lines)
		{
			string line = raw.Trim();
			if(line.Length == 0 || line.StartsWith("#")) continue;
			// With null separators, the split is on whitespace into at most three parts, so the
			// third part keeps its inner spaces: "12 gui Start Game" gives "12", "gui", "Start
			// Game".
			string[] parts = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
			// int.Parse throws on a frame that is not a whole number. Repeated frames add to the
			// same list in file order.
			int frame = int.Parse(parts[0]);
			if(!input.ContainsKey(frame)) input[frame] = new List<string[]>();
			input[frame].Add(parts);
			// This starts at 0, so negative frames never extend the run.
			lastInputFrame = System.Math.Max(lastInputFrame, frame);
		}
	}

	public void Run()
	{
		Host.Reset();
		Status.Reset();
		// Frame 0 lines are applied before the scene loads, for settings such as pref, screen,
		// editor or url.
		if(input.TryGetValue(0, out List<string[]> beforeLoad)) foreach(string[] parts in beforeLoad) Apply(parts);
		Host.Load(() => Program.FindScene(scene).Invoke(null, null));
		// The run ends Program.Tail frames after the last input line, or earlier on a quit
		// request.
		int end = lastInputFrame + Program.Tail;
		while(!Host.quitRequested && Time.frameCount < end)
		{
			List<string[]> lines;
			// Lines for frame n are applied while Time.frameCount is still n - 1, just before the
			// Step call.
			if(input.TryGetValue(Time.frameCount + 1, out lines))
			{
				foreach(string[] parts in lines) Apply(parts);
			}
			Host.Step();
			Status.LogChanges();
			// This fires on frames that are multiples of 30: 30, 60 and so on.
			if(Time.frameCount % 30 == 0) Host.Log("status: " + Status.Line());
		}
		Host.Log(Host.quitRequested ? "quit" : "end of input");
	}

	private static float F(string s)
	{
		// The invariant culture makes "2.5" parse the same under any system locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>Applies one input line: "frame verb rest".</summary>
	private static void Apply(string[] parts)
	{
		// rest is the whole remainder, with its spaces. args is that remainder split on
		// whitespace; a verb that is missing its arguments throws IndexOutOfRangeException.
		string rest = parts.Length > 2 ? parts[2] : "";
		string[] args = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		switch(parts[1])
		{
		case "hold":
			// The key name is parsed ignoring case, so "space" and "Space" both work.
			Host.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true), true);
			break;
		case "release":
			Host.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true), false);
			break;
		case "touch":
			Host.SetTouch(int.Parse(args[0]), new Vector2(F(args[1]), F(args[2])));
			break;
		case "lift":
			Host.LiftTouch(int.Parse(args[0]));
			break;
		case "mouse":
			Host.SetMouse(new Vector2(F(args[0]), F(args[1])));
			break;
		case "gui":
			Host.PressGUIButton(rest);
			break;
		case "tap":
			Host.Find(rest).GetComponent<UIButton>().Tap();
			break;
		case "center":
			UnityEngine.Object.FindObjectOfType<UICenterOnChild>().CenterOn(Host.Find(rest));
			break;
		case "score":
			GameEvents.Invoke(new ScoreChangedEvent(int.Parse(args[0]), int.Parse(args[1])));
			break;
		case "notice":
		case "notice!":
			// args[0] is the duration and the text is what follows it. For "notice 2.5 Hello
			// there", it shows "Hello there" for 2.5; "notice!" passes true as the flag.
			GameEvents.Invoke(new RequestNotifierEvent(new NotifierItem(new UnlocalizedStringItem(rest.Substring(args[0].Length).Trim()), F(args[0]), parts[1] == "notice!")));
			break;
		case "pref":
			PlayerPrefs.SetString(args[0], args[1]);
			break;
		case "screen":
			Host.SetScreen(int.Parse(args[0]), int.Parse(args[1]), 0f);
			break;
		case "move":
			Host.Find(args[0]).transform.position = new Vector3(F(args[1]), F(args[2]), F(args[3]));
			break;
		case "pick":
			UIPopupList list = Host.Find(args[0]).GetComponent<UIPopupList>();
			// The second argument is an index into the list's items, not a label.
			list.value = list.items[int.Parse(args[1])];
			break;
		case "gizmos":
			Host.RunGizmoPass();
			Host.Log("gizmo lines drawn: " + Host.gizmosDrawn.Count);
			break;
		case "page":
			Page.Answer(args[0], rest.Substring(args[0].Length).Trim());
			break;
		case "editor":
			Host.isEditor = true;
			break;
		case "url":
			Host.absoluteURL = rest;
			break;
		case "wait":
			break;
		default:
			// An unknown verb stops the run with the full line in the message.
			throw new ArgumentException("unknown input line: " + string.Join(" ", parts));
		}
	}
}
