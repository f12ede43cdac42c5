using System.Collections.Generic;

/// <summary>
/// A* search over the navigation polygons.
/// </summary>
public static class AStar
{
	public static List<IAStarNode> GetPath(IAStarNode start, IAStarNode goal, INavigationEntity traveller)
	{
		throw new System.NotImplementedException();
	}
}
