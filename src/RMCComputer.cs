using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root motion: how far the animation moved the character this frame, in rootNode space. The clips
/// move the pelvis (a child of rootNode, the animated model root); the computer takes that travel
/// over the ground and puts the pelvis back.
/// </summary>
public class RMCComputer : MonoBehaviour
{
	public Transform rootNode;

	[SerializeField]
	private Transform pelvis;

	private Vector3 pelvisRest;
	private Dictionary<AnimationState, float> lastTimes = new Dictionary<AnimationState, float>();

	public Vector3 deltaPosition { get; private set; }

	public void Initialize()
	{
		pelvisRest = pelvis.localPosition;
	}

	/// <summary>
	/// Adds up, by weight, what each playing state's clip moved the pelvis since the last call; a
	/// state that started again counts from its start.
	/// </summary>
	public void ComputeRootMotion()
	{
		Vector3 delta = Vector3.zero;
		Dictionary<AnimationState, float> times = new Dictionary<AnimationState, float>();
		foreach(AnimationState state in rootNode.animation)
		{
			if(!state.enabled)
				continue;
			float last;
			if(!lastTimes.TryGetValue(state, out last) || last > state.time)
				last = 0f;
			delta += (Travel(state, state.time) - Travel(state, last)) * state.weight;
			times[state] = state.time;
		}
		lastTimes = times;
		ResetPelvisPosition();
		deltaPosition = delta.FlattenY();
	}

	/// <summary>
	/// Keeps the animated height; the travel over the ground is the character's to make.
	/// </summary>
	public void ResetPelvisPosition()
	{
		pelvis.localPosition = new Vector3(pelvisRest.x, pelvis.localPosition.y, pelvisRest.z);
	}

	/// <summary>
	/// Where the clip puts the pelvis at time t, plus the travel of the loops already played.
	/// </summary>
	private Vector3 Travel(AnimationState state, float t)
	{
		int loops = Mathf.FloorToInt(t / state.length);
		return Sample(state.clip, t - loops * state.length) + (Sample(state.clip, state.length) - Sample(state.clip, 0f)) * loops;
	}

	private Vector3 Sample(AnimationClip clip, float t)
	{
		clip.SampleAnimation(rootNode.gameObject, t);
		return pelvis.localPosition;
	}
}
