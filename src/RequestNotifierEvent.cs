/// <summary>
/// Asks the Notifier to show a notice.
/// </summary>
public class RequestNotifierEvent
{
	public NotifierItem Item;

	public RequestNotifierEvent(NotifierItem item)
	{
		Item = item;
	}
}
