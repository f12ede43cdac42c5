/// <summary>
/// A piece of text to show; Value is the text with the item's effect applied.
/// </summary>
public abstract class StringItem
{
	public enum Effect
	{
		NoEffect,
		ForcedUpper
	}

	private Effect effect;

	protected StringItem(Effect effect)
	{
		this.effect = effect;
	}

	protected abstract string Text { get; }

	public string Value
	{
		get { return effect == Effect.ForcedUpper ? Text.ToUpper() : Text; }
	}
}
