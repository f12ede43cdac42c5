using UnityEngine;
using Spaghetti;

/// <summary>
/// Flow screen that drops the last reached checkpoint and moves on.
/// </summary>
public class ClearCheckpoint : InterfaceScreen
{
    protected override void Activate()
    {
        Debug.Log("Clear checkpoint!!!");

        // Check if there has been any checkpoints reached
        CheckpointReachedEvent evt = null;
        // With no checkpoint reached, the flow still moves on.
        if (FlowEvents.TryGetLastEvent<CheckpointReachedEvent>(out evt))
        {
            // Invalide this checkpoint event, so the checkpoint is not reached again
            evt.Invalidate();
        }

        SendEvent("Next");
    }
}
