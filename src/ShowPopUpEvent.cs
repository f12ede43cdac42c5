using System;

/// <summary>
/// Asks the PopUp to show; confirmCallback gets subscribers that run when the popup is answered.
/// </summary>
public class ShowPopUpEvent
{
	public PopUp.Type type;
	public StringItem body;
	public int depth;
	public StringItem cancelButtonLabel;
	public StringItem closeButtonLabel;
	public StringItem confirmButtonLabel;
	public Action confirmCallback = delegate { };

	public ShowPopUpEvent(PopUp.Type type, StringItem body, int depth)
	{
		this.type = type;
		this.body = body;
		this.depth = depth;
	}
}
