/// <summary>
/// A launcher's volley is over: its last arrow has landed.
/// </summary>
public class ArrowRainFinish
{
	public ArrowLauncher Launcher { get; private set; }

	public ArrowRainFinish(ArrowLauncher launcher)
	{
		Launcher = launcher;
	}
}
