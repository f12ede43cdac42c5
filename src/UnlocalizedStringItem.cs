/// <summary>
/// Text shown as given, not looked up.
/// </summary>
public class UnlocalizedStringItem : StringItem
{
	private string text;

	public UnlocalizedStringItem(string value, Effect effect = Effect.NoEffect) : base(effect)
	{
		text = value;
	}

	protected override string Text
	{
		get { return text; }
	}
}
