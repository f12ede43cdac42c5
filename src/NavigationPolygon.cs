using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One polygon of the navigation mesh, linked to its neighbours through shared edges.
/// </summary>
public class NavigationPolygon : MonoBehaviour, IAStarNode
{
	public IEnumerable<NavigationPolygon> neighbours
	{
		get { throw new System.NotImplementedException(); }
	}

	public bool used
	{
		get { throw new System.NotImplementedException(); }
	}

	/// <summary>
	/// The point inside this polygon that travellers aim for.
	/// </summary>
	public Vector3 playerPosition
	{
		get { throw new System.NotImplementedException(); }
	}

	public bool IsAccessibleFor(INavigationEntity traveller)
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// The edge through which the line leaves this polygon, or null.
	/// </summary>
	public PolygonEdge GetEdgeIntersect(Line line, INavigationEntity traveller)
	{
		throw new System.NotImplementedException();
	}

	public static PolygonEdge GetNeighbourEdge(NavigationPolygon from, NavigationPolygon to)
	{
		throw new System.NotImplementedException();
	}

	public Vector3 GetClosestPointOnEdges(Vector3 point)
	{
		throw new System.NotImplementedException();
	}

	public void DrawEdges(Color color)
	{
		throw new System.NotImplementedException();
	}
}
