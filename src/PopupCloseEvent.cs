/// <summary>
/// The popup was closed.
/// </summary>
public class PopupCloseEvent
{
}
