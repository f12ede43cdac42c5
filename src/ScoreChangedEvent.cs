/// <summary>
/// The score is now number, changed by delta.
/// </summary>
public class ScoreChangedEvent
{
	public int number;
	public int delta;

	public ScoreChangedEvent(int number, int delta)
	{
		this.number = number;
		this.delta = delta;
	}
}
