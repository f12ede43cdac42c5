/// <summary>
/// Classifies a distance against a range: short of it, within it, or past it.
/// </summary>
public enum RangeState
{
	TooClose,
	InRange,
	TooFar
}
