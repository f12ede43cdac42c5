/// <summary>
/// A launcher started a volley.
/// </summary>
public class ArrowRainStart
{
	public ArrowLauncher Launcher { get; private set; }

	public ArrowRainStart(ArrowLauncher launcher)
	{
		Launcher = launcher;
	}
}
