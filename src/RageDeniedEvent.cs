/// <summary>
/// A rage attack was asked for but not allowed.
/// </summary>
public class RageDeniedEvent
{
}
