/// <summary>
/// How a hit resolved: it landed, it was blocked, or it was ignored.
/// </summary>
public enum DamageResult
{
	Success,
	Blocked,
	Ignored
}
