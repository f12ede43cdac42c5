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

		/// <summary>A script's exception, logged as an error line as Unity does; the frame goes on.</summary>
		public static void LogException(System.Exception exception)
		{
			Host.Log("Error: " + exception.GetType().Name + ": " + exception.Message);
		}

		private static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
