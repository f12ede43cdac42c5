/// <summary>
/// The in-game screen. DebugWin is the debug menu's request to win the level at once.
/// </summary>
public class GameScreen : InterfaceScreen
{
	public static bool DebugWin;
}
