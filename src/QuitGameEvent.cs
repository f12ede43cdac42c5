/// <summary>
/// A flow event: the player quit the level.
/// </summary>
public class QuitGameEvent
{
}
