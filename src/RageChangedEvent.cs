/// <summary>
/// Rage is now this fraction of full (1 or more is full).
/// </summary>
public class RageChangedEvent
{
	public readonly float percentage;

	public RageChangedEvent(float percentage)
	{
		this.percentage = percentage;
	}
}
