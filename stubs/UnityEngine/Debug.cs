// Stand-in for Unity's Debug: log lines go to the host's log.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Log(Text(message));
		}

		public static void Log(object message, Object context)
		{
			Host.Log(Text(message));
		}

		public static void LogWarning(object message)
		{
			Host.Log("Warning: " + Text(message));
		}

		public static void LogWarning(object message, Object context)
		{
			Host.Log("Warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			Host.Log("Error: " + Text(message));
		}

		public static void LogError(object message, Object context)
		{
			Host.Log("Error: " + Text(message));
		}

		private static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
