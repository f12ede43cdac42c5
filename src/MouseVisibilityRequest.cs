/// <summary>
/// Asks for the cursor to be hidden, or withdraws that request; each requester counts once.
/// </summary>
public class MouseVisibilityRequest
{
	public enum Type
	{
		HIDE,
		UNHIDE
	}

	public readonly Type type;
	public readonly object requester;

	public MouseVisibilityRequest(Type type, object requester)
	{
		this.type = type;
		this.requester = requester;
	}
}
