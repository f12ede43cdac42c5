using UnityEngine;

/// <summary>
/// True on one frame in every 'interval'; successive instances of the same T get successive
/// frames, spreading their work.
/// </summary>
public class FrameDistributionID<T>
{
	private static int nextId;

	private readonly int id;
	private readonly int interval;

	public FrameDistributionID(int interval)
	{
		this.interval = interval;
		id = nextId++ % interval;
	}

	public static implicit operator bool(FrameDistributionID<T> frame)
	{
		return Time.frameCount % frame.interval == frame.id;
	}
}
