/*
 * When the sibling screen activates, marks the mission from the most recent MissionSelectedEvent
 * in FlowEvents as completed; if no such event was recorded, activation changes nothing.
 */
using UnityEngine;

public class SetMissionCompleted : MonoBehaviour 
{
	private InterfaceScreen _levelFlowSegment;

	private InterfaceScreen levelFlowSegment
	{
		get
		{
			if (_levelFlowSegment == null)
			{
				_levelFlowSegment = GetComponent<InterfaceScreen>();
			}
			return _levelFlowSegment;
		}
	}

	private void OnEnable ()
	{
		levelFlowSegment.onActivated += OnSegmentActivated;
	}

	private void OnDisable ()
	{
		levelFlowSegment.onActivated -= OnSegmentActivated;
	}

	private void OnSegmentActivated (InterfaceScreen segment)
	{
		MissionSelectedEvent evt;
		if (FlowEvents.TryGetLastEvent<MissionSelectedEvent>(out evt))
		{
			evt.selectedMission.Completed = true;
		}
	}
}
