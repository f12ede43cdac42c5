/// <summary>
/// A launcher's volley is landing: few of its arrows are still in the air.
/// </summary>
public class ArrowRainFinish
{
	public ArrowLauncher Launcher { get; private set; }

	public ArrowRainFinish(ArrowLauncher launcher)
	{
		Launcher = launcher;
	}
}
