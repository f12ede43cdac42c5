/// <summary>
/// A flow event: the checkpoint with this identifier was reached.
/// </summary>
public class CheckpointReachedEvent
{
	public string Identifier { get; private set; }

	public CheckpointReachedEvent(string identifier)
	{
		Identifier = identifier;
	}

	/// <summary>
	/// The checkpoint no longer counts as reached.
	/// </summary>
	public void Invalidate()
	{
		FlowEvents.Invalidate(this);
	}
}
