/// <summary>
/// The in-game screen. DebugWin is the debug menu's request to win at once: the active game screen
/// ends as won ("Next").
/// </summary>
public class GameScreen : InterfaceScreen
{
	public static bool DebugWin;

	private void Update()
	{
		if(DebugWin && isActive)
		{
			DebugWin = false;
			SendEvent("Next");
		}
	}
}
