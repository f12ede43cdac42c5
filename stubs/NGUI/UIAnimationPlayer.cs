// Stand-in for the UI kit's UIAnimationPlayer: plays its animation over 'duration' real seconds in Direction (position as state).
using System.Collections;
using UnityEngine;

public class UIAnimationPlayer : MonoBehaviour
{
	public enum PlayDirection
	{
		Forward,
		Backward
	}

	public PlayDirection Direction;

	[SerializeField] private float duration;

	/// <summary>
	/// 0 at the animation's start, 1 at its end.
	/// </summary>
	public float position { get; private set; }

	public Coroutine Play()
	{
		StopAllCoroutines();
		return StartCoroutine(Run());
	}

	private IEnumerator Run()
	{
		float from = Direction == PlayDirection.Forward ? 0f : 1f;
		float to = 1f - from;
		Timer t = new Timer(duration, true);
		while(t)
		{
			position = Mathf.Lerp(from, to, t.progress);
			yield return null;
		}
		position = to;
	}
}
