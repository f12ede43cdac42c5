/// <summary>
/// An element that can be hidden.
/// </summary>
public interface IHidable
{
}
