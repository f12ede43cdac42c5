using System;

using UnityEngine;

public class CheckpointChecker : InterfaceScreen
{
	protected override void Activate() {
		base.Activate();

		string nextEvent = GetNextEvent();

		SendEvent(nextEvent, true);
	}

	/// <summary>
	/// Returns the name of the output slot to follow: a checkpoint identifier, or "Next" when there
	/// is no usable checkpoint.
	/// </summary>
	private string GetNextEvent() {
		// Actually check that a checkpoint was reached, otherwise go to the default outcome.
		// This prevents an issue where the game ships you to the first checkpoint
		// as you restart, even though you should not technically be at a checkpoint
		// based on state (imagine restarting from the game over or death screen).
		CheckpointReachedEvent lastCheckpointEvent = null;
		float lastCheckpointTime = float.MinValue;
		if(!FlowEvents.TryGetLastEvent<CheckpointReachedEvent>(out lastCheckpointEvent, out lastCheckpointTime)) {
			return "Next";
		}

		// If the game quit happened before the checkpoint, discard it. 
		QuitGameEvent lastQuitGameEvent = null;
		float lastQuitGameTime = float.MinValue;
		if(FlowEvents.TryGetLastEvent<QuitGameEvent>(out lastQuitGameEvent, out lastQuitGameTime)) {
			// A quit recorded after the checkpoint means the player left the level, so the run
			// restarts from the default outcome.
			if(lastCheckpointTime < lastQuitGameTime) {
				return "Next";
			}
		}
		
		// Make sure the spawn system is aware of the current checkpoint.
		if (IsValidCheckpointID(lastCheckpointEvent.Identifier)) {
			// Sent before the identifier is returned so the spawner knows the checkpoint before
			// the flow moves on.
			GameEvents.Invoke<CheckPointSpawnEvent>(new CheckPointSpawnEvent(lastCheckpointEvent.Identifier));
			return lastCheckpointEvent.Identifier;
		}
		return "Next";
	}

	private bool IsValidCheckpointID(string checkpointID) {
		foreach(Spaghetti.Slot possibleOutput in panel.GetOutputSlots()) {
			if(possibleOutput.GetDataString().Equals(checkpointID, StringComparison.InvariantCultureIgnoreCase)) {
				return true;
			}
		}
		return false;
	}
}
