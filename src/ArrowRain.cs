/*
 * While its PlayableSegment is active, repeatedly requests an arrow rain from a randomly picked
 * launcher through a GameEvents ArrowRainRequest. Activation restarts the loop and deactivation
 * stops it, both through the coroutine's string name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Using arrow launchers, this MonoBehaviour sends out random rains
/// </summary>
public class ArrowRain : MonoBehaviour
{
	#region Variables
	[SerializeField]
	private PlayableSegment playableSegment;

	[SerializeField]
	private float minimumInterval = 10.0f;

	[SerializeField]
	private float initialOffset = 2.0f;

	[SerializeField]
	private float maxDeviation = 5.0f;

	[SerializeField]
	private List<ArrowLauncher> launchers = new List<ArrowLauncher>();
	#endregion

	#region MonoBehaviour
	void OnEnable ()
	{
		playableSegment.onActivated += OnSegmentActivated;
		playableSegment.onDeactivated += OnSegmentDeactivated;
	}

	void OnDisable ()
	{
		playableSegment.onActivated -= OnSegmentActivated;
		playableSegment.onDeactivated -= OnSegmentDeactivated;
	}
	#endregion

	#region Private
	private void OnSegmentActivated (InterfaceScreen screen)
	{
		// Stopping first keeps a repeated activation from leaving two loops running; StopCoroutine
		// by name only reaches coroutines that were started by name.
		StopCoroutine("DoArrowRain");
		StartCoroutine("DoArrowRain");
	}

	private IEnumerator DoArrowRain ()
	{
		yield return new WaitForSeconds(initialOffset);

		while (true)
		{
			ArrowLauncher launcher = Collections.PickRandom<ArrowLauncher>(launchers);
			GameEvents.Invoke<ArrowRainRequest>(new ArrowRainRequest(launcher));

			// Random.value lies in 0 to 1, so each wait runs from minimumInterval to
			// minimumInterval plus maxDeviation; with the defaults and 0.5, that is 10 + 2.5 =
			// 12.5 seconds.
			Timer t = new Timer(minimumInterval + Random.value * maxDeviation);
			while (t)
			{
				yield return null;
			}
		}
	}

	private void OnSegmentDeactivated (InterfaceScreen screen)
	{
		StopCoroutine("DoArrowRain");
	}
	#endregion
}
