/// <summary>
/// The popup was cancelled.
/// </summary>
public class PopupCancelEvent
{
}
