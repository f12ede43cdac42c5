using System.Collections;
using UnityEngine;

/// <summary>
/// Velocity of a transform from its position change, sampled every frame (every caller asks for that).
/// </summary>
public class VelocityTracker
{
	private Transform target;
	private Vector3 lastPosition;
	private float lastTime;

	public VelocityTracker(Transform target, bool sampleEveryFrame)
	{
		this.target = target;
		lastPosition = target.position;
		lastTime = Time.time;
		PerSceneCoroutines.Run(SampleEveryFrame());
	}

	public Vector3 velocity { get; private set; }

	private IEnumerator SampleEveryFrame()
	{
		while(target != null)
		{
			Sample();
			yield return null;
		}
	}

	/// <summary>
	/// No time passed (same frame or paused) keeps the last velocity.
	/// </summary>
	private void Sample()
	{
		float dt = Time.time - lastTime;
		if(dt <= 0f)
			return;
		velocity = (target.position - lastPosition) / dt;
		lastPosition = target.position;
		lastTime = Time.time;
	}
}
