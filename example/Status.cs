// The host's status line: what the log shows once a second.
using UnityEngine;

public static class Status
{
	public static string Line()
	{
		return "t=" + Time.time.ToString("0.0");
	}
}
