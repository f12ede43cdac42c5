/*
 * Runs the same random arrow rain loop as the segment-driven version, but starts it from Start
 * with no segment to follow. Nothing here stops it, so it runs until its GameObject is deactivated
 * or destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ArrowRainForScreenshot : MonoBehaviour 
{
	#region Variables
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
	void Start ()
	{
		StopCoroutine("DoArrowRain");
		StartCoroutine("DoArrowRain");
	}
	#endregion

	#region Private
	private IEnumerator DoArrowRain ()
	{
		yield return new WaitForSeconds(initialOffset);
		
		while (true)
		{
			ArrowLauncher launcher = Collections.PickRandom<ArrowLauncher>(launchers);
			GameEvents.Invoke<ArrowRainRequest>(new ArrowRainRequest(launcher));
			
			Timer t = new Timer(minimumInterval + Random.value * maxDeviation);
			while (t)
			{
				yield return null;
			}
		}
	}
	#endregion
}
