/*
 * Each time the cutscene activates, waits initialOffset seconds and then requests a single arrow
 * rain from a randomly picked launcher. Deactivating the cutscene before the wait ends stops the
 * coroutine, so no request is sent; a new activation restarts the wait from zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Using arrow launchers, this MonoBehaviour sends out random rains
/// </summary>
public class ArrowRainInCutscene : MonoBehaviour
{
	#region Variables
	[SerializeField]
	private GenericCutscene cutscene;

	[SerializeField]
	private float initialOffset = 2.0f;
	
	[SerializeField]
	private List<ArrowLauncher> launchers = new List<ArrowLauncher>();
	#endregion
	
	#region MonoBehaviour
	void OnEnable ()
	{
		cutscene.onActivated += OnSegmentActivated;
		cutscene.onDeactivated += OnSegmentDeactivated;
	}
	
	void OnDisable ()
	{
		cutscene.onActivated -= OnSegmentActivated;
		cutscene.onDeactivated -= OnSegmentDeactivated;
	}
	#endregion
	
	#region Private
	private void OnSegmentActivated (InterfaceScreen screen)
	{
		StopCoroutine("DoArrowRain");
		StartCoroutine("DoArrowRain");
	}
	
	private IEnumerator DoArrowRain ()
	{
		// There is no loop here, so each activation sends at most one request.
		yield return new WaitForSeconds(initialOffset);
			
		ArrowLauncher launcher = Collections.PickRandom<ArrowLauncher>(launchers);
		GameEvents.Invoke<ArrowRainRequest>(new ArrowRainRequest(launcher));
	}
	
	private void OnSegmentDeactivated (InterfaceScreen screen)
	{
		StopCoroutine("DoArrowRain");
	}
	#endregion
}
