/// <summary>
/// The popup was confirmed.
/// </summary>
public class PopupConfirmEvent
{
}
