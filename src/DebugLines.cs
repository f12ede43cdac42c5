/*
 * Holds static debug text: per-frame lines, cleared in each Update of this component, and keyed
 * lines that persist.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugLines : MonoBehaviour
{
	private static List<string> debugLines = new List<string>();
	private static Dictionary<string, string> debugLinesFixed = new Dictionary<string, string>();

	void Update()
	{
		debugLines.Clear();
	}

	public static void SetFixed(string key, string line)
	{
		// Writing an existing key replaces its line.
		debugLinesFixed[key] = line;
	}

	public static void Add(string line)
	{
		debugLines.Add(line);
	}
}
