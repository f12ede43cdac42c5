using System.Collections.Generic;

/// <summary>
/// A* search over the navigation polygons, from centre to centre.
/// </summary>
public static class AStar
{
	/// <summary>
	/// The nodes from start to goal, both included, through nodes the traveller may enter; null if
	/// the goal cannot be reached.
	/// </summary>
	public static List<IAStarNode> GetPath(IAStarNode start, IAStarNode goal, INavigationEntity traveller)
	{
		Dictionary<IAStarNode, IAStarNode> cameFrom = new Dictionary<IAStarNode, IAStarNode>();
		Dictionary<IAStarNode, float> cost = new Dictionary<IAStarNode, float>();
		List<IAStarNode> open = new List<IAStarNode>();
		cost[start] = 0f;
		open.Add(start);
		while (open.Count > 0)
		{
			IAStarNode current = open[0];
			foreach (IAStarNode node in open)
			{
				if (cost[node] + Estimate(node, goal) < cost[current] + Estimate(current, goal))
				{
					current = node;
				}
			}
			if (current == goal)
			{
				List<IAStarNode> path = new List<IAStarNode>();
				for (IAStarNode node = goal; node != start; node = cameFrom[node])
				{
					path.Insert(0, node);
				}
				path.Insert(0, start);
				return path;
			}
			open.Remove(current);
			foreach (IAStarNode neighbour in current.neighbours)
			{
				float newCost = cost[current] + Estimate(current, neighbour);
				if (neighbour.IsAccessibleFor(traveller) && (!cost.ContainsKey(neighbour) || newCost < cost[neighbour]))
				{
					cost[neighbour] = newCost;
					cameFrom[neighbour] = current;
					if (!open.Contains(neighbour))
					{
						open.Add(neighbour);
					}
				}
			}
		}
		return null;
	}

	private static float Estimate(IAStarNode from, IAStarNode to)
	{
		return UnityEngine.Vector3.Distance(from.playerPosition, to.playerPosition);
	}
}
