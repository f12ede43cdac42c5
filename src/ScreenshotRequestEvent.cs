/// <summary>
/// Asks for a screenshot of the given kind.
/// </summary>
public class ScreenshotRequestEvent
{
	public enum Type
	{
		BOSS
	}

	public readonly Type type;

	public ScreenshotRequestEvent(Type type)
	{
		this.type = type;
	}
}
