/// <summary>
/// The player is to be spawned for the checkpoint with this identifier.
/// </summary>
public class CheckPointSpawnEvent
{
	public string Identifier { get; private set; }

	public CheckPointSpawnEvent(string identifier)
	{
		Identifier = identifier;
	}
}
