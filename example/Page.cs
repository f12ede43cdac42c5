// The hosting web page: records the game's Application.ExternalCall and answers a call as the page's script does,
// by SendMessage to the object and method the call named.
using System.Collections.Generic;
using UnityEngine;

public static class Page
{
	private static readonly Dictionary<string, object[]> calls = new Dictionary<string, object[]>();

	public static void Open()
	{
		calls.Clear();
		Host.externalCall = (function, args) =>
		{
			calls[function] = args;
			Host.Log("page: " + function + "(" + string.Join(", ", args) + ")");
		};
	}

	public static void Answer(string function, string answer)
	{
		Host.SendMessage((string)calls[function][0], (string)calls[function][1], answer);
	}
}
