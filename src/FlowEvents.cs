using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flow events: passed on like GameEvents, and the last one of each type is kept with its
/// Time.time until a newer one comes or it is invalidated.
/// </summary>
public static class FlowEvents
{
	private static readonly Dictionary<Type, object> lastEvents = new Dictionary<Type, object>();
	private static readonly Dictionary<Type, float> lastTimes = new Dictionary<Type, float>();

	public static void Invoke<T>(T e)
	{
		lastEvents[typeof(T)] = e;
		lastTimes[typeof(T)] = Time.time;
		GameEvents.Invoke<T>(e);
	}

	public static bool TryGetLastEvent<T>(out T e)
	{
		float time;
		return TryGetLastEvent<T>(out e, out time);
	}

	public static bool TryGetLastEvent<T>(out T e, out float time)
	{
		object last;
		bool found = lastEvents.TryGetValue(typeof(T), out last);
		e = found ? (T)last : default(T);
		time = found ? lastTimes[typeof(T)] : 0f;
		return found;
	}

	/// <summary>
	/// Drops the event if it is the last one of its type, so it is no longer returned.
	/// </summary>
	public static void Invalidate<T>(T e)
	{
		object last;
		if(lastEvents.TryGetValue(typeof(T), out last) && ReferenceEquals(last, e))
		{
			lastEvents.Remove(typeof(T));
			lastTimes.Remove(typeof(T));
		}
	}
}
