// Stand-in for Unity's PlayerPrefs: saved strings, kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			strings[key] = value;
		}

		internal static void EngineReset()
		{
			strings.Clear();
		}
	}
}
