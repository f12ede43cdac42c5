// The host: plays the Unity player's part. Builds the named scene in code, runs frames on the engine stand-in,
// replays the input file and prints the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>Frames run after the last input line.</summary>
	public const int Tail = 90;

	public static int Main(string[] args)
	{
		if(args.Length < 1 || FindScene(args[0]) == null)
		{
			Console.WriteLine("usage: dotnet run --project example -- <scene> [input-file]");
			Console.WriteLine("scenes: " + string.Join(", ", SceneNames()));
			return 1;
		}
		Player player = new Player(args[0], args.Length > 1 ? File.ReadAllLines(args[1]) : new string[0]);
		player.Run();
		return 0;
	}

	/// <summary>Each scene is a static class named NameScene with a static Build().</summary>
	public static MethodInfo FindScene(string name)
	{
		foreach(Type t in typeof(Program).Assembly.GetTypes())
		{
			if(t.Name.Equals(name + "Scene", StringComparison.OrdinalIgnoreCase)) return t.GetMethod("Build");
		}
		return null;
	}

	private static IEnumerable<string> SceneNames()
	{
		foreach(Type t in typeof(Program).Assembly.GetTypes())
		{
			if(t.Name.EndsWith("Scene") && t.GetMethod("Build") != null) yield return t.Name.Substring(0, t.Name.Length - 5).ToLower();
		}
	}
}
