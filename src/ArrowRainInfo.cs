/*
 * Tracks for each character whether an arrow rain is under way, reacting to the start and finish
 * events after a random delay of up to one second. Start records the launcher's position and
 * schedules the flag to turn true. Finish cancels any pending response and schedules the flag to
 * turn false.
 */
using System.Collections;
using UnityEngine;

public class ArrowRainInfo : MonoBehaviour
{
	private const float MAX_RESPONSE_TIME = 1f;

	private Combatant _combatant;
	
	protected Combatant combatant
	{
		get
		{
			if (_combatant == null)
			{
				_combatant = transform.GetComponentInParents<Combatant>();
			}
			return _combatant;
		}
	}
	
	private CharacterStatus _characterStatus;
	
	private CharacterStatus characterStatus
	{
		get
		{
			return _characterStatus = _characterStatus ?? transform.GetComponentInParents<CharacterStatus>();
		}
	}
	
	private Timer responseTimer;
	
	public bool ArrowRainInProgress { get; private set; }
	
	public Vector3 LaunchPosition { get; private set; }
	
	private void OnEnable()
	{
		GameEvents.Subscribe<ArrowRainStart>(OnArrowRainStarted);
		GameEvents.Subscribe<ArrowRainFinish>(OnArrowRainFinished);
	}
	
	private void OnDisable()
	{
		GameEvents.Unsubscribe<ArrowRainStart>(OnArrowRainStarted);
		GameEvents.Unsubscribe<ArrowRainFinish>(OnArrowRainFinished);
	}
	
	private void OnArrowRainStarted(ArrowRainStart rain)
	{
		LaunchPosition = rain.Launcher.transform.position;
		StartCoroutine("WaitAndRespond", true);
	}
	
	private IEnumerator WaitAndRespond(bool value)
	{
		responseTimer = new Timer(Random.Range(0f, MAX_RESPONSE_TIME));
		// Waits one frame at a time while the timer converts to true.
		while (responseTimer) { yield return null; }
		ArrowRainInProgress = value;
	}
	
	private void OnArrowRainFinished(ArrowRainFinish rain)
	{
		// Cancels a start response that is still waiting, so a rain that finishes within that
		// delay never sets the flag to true.
		StopCoroutine("WaitAndRespond");
		StartCoroutine("WaitAndRespond", false);
	}
}

public abstract class LaunchPositionProvider : MonoBehaviour
{
	public abstract Vector3 GetPosition();
}
