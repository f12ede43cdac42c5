/*
 * Cutscene that, once activated, waits gameCompleteDelay seconds (a negative value counts as zero)
 * and then raises a GameCompleteEvent; Deactivate is left empty, so the base deactivation never
 * runs.
 */
using System.Collections;
using UnityEngine;

public class OutroSegment : GenericCutscene 
{
	[SerializeField]
	private float gameCompleteDelay;

	protected override void Activate ()
	{
		base.Activate ();

		float clampedDelay = Mathf.Max(gameCompleteDelay, 0.0f);

		StartCoroutine("TriggerEvent", clampedDelay);
	}
	
	protected override void Deactivate ()
	{
	}

	private IEnumerator TriggerEvent (float delay)
	{
		Timer t = new Timer(delay);
		while (t) 
		{
			yield return null;
		}

		GameEvents.Invoke<GameCompleteEvent>(new GameCompleteEvent(gameCompleteDelay, Duration));
	}
}
