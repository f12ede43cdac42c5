using System;
using System.Collections.Generic;

namespace Options
{
	/// <summary>
	/// Hands out the one instance of each option.
	/// </summary>
	public static class Manager
	{
		private static Dictionary<Type, object> options = new Dictionary<Type, object>();

		public static T Get<T>() where T : new()
		{
			object option;
			if (!options.TryGetValue(typeof(T), out option))
			{
				option = new T();
				options[typeof(T)] = option;
			}
			return (T)option;
		}
	}
}
