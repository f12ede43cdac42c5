/// <summary>
/// The game is complete: raised delay seconds into the outro, which lasts duration seconds.
/// </summary>
public class GameCompleteEvent
{
	public readonly float delay;
	public readonly float duration;

	public GameCompleteEvent(float delay, float duration)
	{
		this.delay = delay;
		this.duration = duration;
	}
}
