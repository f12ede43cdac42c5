/// <summary>
/// A node AStar can path through.
/// </summary>
public interface IAStarNode
{
}
