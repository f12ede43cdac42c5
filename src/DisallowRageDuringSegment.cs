using UnityEngine;
using System.Collections;

public class DisallowRageDuringSegment : MonoBehaviour
{
	private InterfaceScreen _interfaceScreen;

	private InterfaceScreen interfaceScreen
	{
		get
		{
			if (_interfaceScreen == null)
			{
				_interfaceScreen = GetComponent<InterfaceScreen>();
			}
			return _interfaceScreen;
		}
	}

	private void OnEnable ()
	{
		interfaceScreen.onActivated += OnActivated;
		interfaceScreen.onDeactivated += OnDeactivated;
	}

	private void OnDisable ()
	{
		interfaceScreen.onActivated -= OnActivated;
		interfaceScreen.onDeactivated -= OnDeactivated;
	}

	private void OnActivated (InterfaceScreen segment)
	{
		StopCoroutine("DoDisallowRage");
		StartCoroutine("DoDisallowRage");
	}
	
	/// <summary>
	/// Rage stays disallowed for as long as this screen is active and is allowed again after it
	/// deactivates.
	/// </summary>
	private IEnumerator DoDisallowRage ()
	{
		// Delay to prevent a race-condition with RageEffect, which also
		// wants to allow rage during one callback.
		yield return null;

		GameEvents.Invoke<Rage.RageAllowEvent>(new Rage.RageAllowEvent(this, false));
	}

	private void OnDeactivated (InterfaceScreen segment)
	{
		StopCoroutine("DoAllowRage");
		StartCoroutine("DoAllowRage");
	}

	private IEnumerator DoAllowRage()
	{
		// Delay to prevent a race-condition with RageEffect, which also
		// wants to allow rage during one callback. 
		yield return null;

		GameEvents.Invoke<Rage.RageAllowEvent>(new Rage.RageAllowEvent(this, true));
	}
}
