using UnityEngine;

/// <summary>
/// Counts down a duration from its creation, in game time or in real time. A default Timer is
/// expired; a running Timer converts to true.
/// </summary>
public struct Timer
{
	private float endTime;
	private float duration;
	private bool realtime;

	public Timer(float duration, bool realtime = false)
	{
		this.duration = duration;
		this.realtime = realtime;
		endTime = Now(realtime) + duration;
	}

	public bool expired
	{
		get { return Now(realtime) >= endTime; }
	}

	/// <summary>
	/// 0 at the start, 1 once expired.
	/// </summary>
	public float progress
	{
		get { return duration > 0f ? Mathf.Clamp(1f - (endTime - Now(realtime)) / duration, 0f, 1f) : 1f; }
	}

	public static implicit operator bool(Timer timer)
	{
		return !timer.expired;
	}

	private static float Now(bool realtime)
	{
		return realtime ? Time.realtimeSinceStartup : Time.time;
	}
}
