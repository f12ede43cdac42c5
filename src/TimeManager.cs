using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pauses time while any requester holds a pause modifier, restoring the previous time scale when
/// the last is removed.
/// </summary>
public static class TimeManager
{
	private static readonly List<object> pauseRequesters = new List<object>();
	private static float unpausedTimeScale;

	public static void AddPauseTimeModifier(object requester)
	{
		if(pauseRequesters.Contains(requester))
			return;
		if(pauseRequesters.Count == 0)
			unpausedTimeScale = Time.timeScale;
		pauseRequesters.Add(requester);
		Time.timeScale = 0f;
	}

	public static void RemoveTimeModifier(object requester)
	{
		if(pauseRequesters.Remove(requester) && pauseRequesters.Count == 0)
			Time.timeScale = unpausedTimeScale;
	}
}
