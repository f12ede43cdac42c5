/// <summary>
/// Asks one launcher to loose a volley.
/// </summary>
public class ArrowRainRequest
{
	public ArrowLauncher Launcher { get; private set; }

	public ArrowRainRequest(ArrowLauncher launcher)
	{
		Launcher = launcher;
	}
}
