// The host's status line: what the log shows once a second, plus what a scene watches and the game events it logs.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Status
{
	/// <summary>A scene's part of the status line.</summary>
	public static Func<string> scene;

	private static readonly List<KeyValuePair<string, Func<object>>> watched = new List<KeyValuePair<string, Func<object>>>();
	private static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

	public static string Line()
	{
		return "t=" + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + Game() + (scene != null ? " " + scene() : "");
	}

	/// <summary>The active flow screen, the spawned player's place and health and the living enemies (opposing faction 0), where the scene has them.</summary>
	private static string Game()
	{
		string line = "";
		foreach(InterfaceScreen screen in UnityEngine.Object.FindObjectsOfType<InterfaceScreen>())
		{
			if(screen.isActive) line += " screen " + screen.name;
		}
		PlayerSpawner spawner = Hierarchy.GetComponentWithTag<PlayerSpawner>("PlayerSpawner");
		if(spawner != null && spawner.playerInstance != null)
		{
			line += " player " + spawner.playerInstance.position + " health " + spawner.playerInstance.GetComponent<CharacterStatus>().health.ToString(CultureInfo.InvariantCulture);
		}
		CombatantRegistration registration = Hierarchy.GetComponentWithTag<CombatantRegistration>("CombatantRegistration");
		return line + (registration != null ? " enemies " + registration.GetOpposingForce(0).Count : "");
	}

	/// <summary>A place on the ground, "(x, z)".</summary>
	public static string XZ(Vector3 p)
	{
		return "(" + p.x.ToString("0.0") + ", " + p.z.ToString("0.0") + ")";
	}

	/// <summary>Logs the value under its name whenever it changes (looked at after every frame).</summary>
	public static void Watch(string name, Func<object> value)
	{
		watched.Add(new KeyValuePair<string, Func<object>>(name, value));
	}

	public static void Reset()
	{
		scene = null;
		watched.Clear();
		shown.Clear();
	}

	public static void LogChanges()
	{
		foreach(KeyValuePair<string, Func<object>> w in watched)
		{
			string now = Convert.ToString(w.Value(), CultureInfo.InvariantCulture);
			string before;
			if(shown.TryGetValue(w.Key, out before) && before == now) continue;
			shown[w.Key] = now;
			Host.Log(w.Key + ": " + now);
		}
	}
}

/// <summary>Logs the game events given to On, each as its line, while the scene runs.</summary>
public class EventLog : MonoBehaviour
{
	private readonly List<Action<bool>> subscriptions = new List<Action<bool>>();

	public EventLog On<T>(Func<T, string> line)
	{
		Action<T> handler = e => Debug.Log(line(e));
		subscriptions.Add(on => { if(on) GameEvents.Subscribe(handler); else GameEvents.Unsubscribe(handler); });
		return this;
	}

	private void OnEnable()
	{
		foreach(Action<bool> s in subscriptions) s(true);
	}

	private void OnDisable()
	{
		foreach(Action<bool> s in subscriptions) s(false);
	}
}
