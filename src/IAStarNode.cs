using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node AStar can path through: its neighbours, its position and whether a traveller may enter it.
/// </summary>
public interface IAStarNode
{
	IEnumerable<IAStarNode> neighbours { get; }
	Vector3 playerPosition { get; }
	bool IsAccessibleFor(INavigationEntity traveller);
}
