/*
 * Raises a CombatModeEndEvent whenever the sibling level flow segment deactivates. The sibling is
 * only taken if it implements ILevelFlowSegment, otherwise the field stays null and is looked up
 * again; the cast in the event also requires it to be an AttackWaveSegment.
 */
using UnityEngine;

public class SendCombatEndEventWhenFinished : MonoBehaviour
{
	private InterfaceScreen _levelFlowSegment;

	private InterfaceScreen levelFlowSegment
	{
		get
		{
			if (_levelFlowSegment == null)
			{
				InterfaceScreen candidate = GetComponent<InterfaceScreen>();
				if(candidate is ILevelFlowSegment) {
					_levelFlowSegment = candidate;
				}
			}
			return _levelFlowSegment;
		}
	}

	private void OnEnable ()
	{
		levelFlowSegment.onDeactivated += OnSegmentDeactivated;
	}

	private void OnDisable ()
	{
		levelFlowSegment.onDeactivated -= OnSegmentDeactivated;
	}

	private void OnSegmentDeactivated (InterfaceScreen segment)
	{
		GameEvents.Invoke<CombatModeEndEvent>(new CombatModeEndEvent((AttackWaveSegment) levelFlowSegment));
	}
}
