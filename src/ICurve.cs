/// <summary>
/// A piece of a path: a Line or a Bezier.
/// </summary>
public interface ICurve
{
}
