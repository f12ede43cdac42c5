using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One polygon of the navigation mesh: its corners in order, linked to its neighbours through the
/// edges whose two corners they share.
/// </summary>
public class NavigationPolygon : MonoBehaviour, IAStarNode
{
	public List<Transform> corners = new List<Transform>();

	/// <summary>
	/// A closed polygon is part of the mesh (one may stand on it) but travellers never path into it.
	/// </summary>
	public bool closed;

	private List<PolygonEdge> _edges;
	private List<PolygonEdge> edges
	{
		get
		{
			if (_edges == null)
			{
				_edges = new List<PolygonEdge>();
				NavigationPolygon[] polygons = transform.GetComponentInParents<NavigationMesh>().polygons;
				for (int i = 0; i < corners.Count; i++)
				{
					PolygonEdge edge = new PolygonEdge();
					edge.from = corners[i];
					edge.to = corners[(i + 1) % corners.Count];
					foreach (NavigationPolygon other in polygons)
					{
						if (other != this && other.corners.Contains(edge.from) && other.corners.Contains(edge.to))
						{
							edge.polygon = other;
						}
					}
					_edges.Add(edge);
				}
			}
			return _edges;
		}
	}

	public IEnumerable<NavigationPolygon> neighbours
	{
		get
		{
			foreach (PolygonEdge edge in edges)
			{
				if (edge.polygon != null)
				{
					yield return edge.polygon;
				}
			}
		}
	}

	IEnumerable<IAStarNode> IAStarNode.neighbours
	{
		get { return neighbours; }
	}

	public bool used
	{
		get { return enabled; }
	}

	/// <summary>
	/// The point inside this polygon that travellers aim for: the mean of its corners.
	/// </summary>
	public Vector3 playerPosition
	{
		get
		{
			Vector3 sum = Vector3.zero;
			foreach (Transform corner in corners)
			{
				sum += corner.position;
			}
			return sum / corners.Count;
		}
	}

	public bool IsAccessibleFor(INavigationEntity traveller)
	{
		return used && !closed;
	}

	/// <summary>
	/// Whether the point lies inside on the XZ plane (crossing count of a ray along +x).
	/// </summary>
	public bool Contains(Vector3 point)
	{
		bool inside = false;
		foreach (PolygonEdge edge in edges)
		{
			Vector3 a = edge.from.position;
			Vector3 b = edge.to.position;
			if ((a.z > point.z) != (b.z > point.z) && point.x < a.x + (point.z - a.z) * (b.x - a.x) / (b.z - a.z))
			{
				inside = !inside;
			}
		}
		return inside;
	}

	/// <summary>
	/// The edge through which the line leaves this polygon into a neighbour the traveller may enter,
	/// or null when it ends inside or leaves through an outer edge or into a polygon closed to it.
	/// </summary>
	public PolygonEdge GetEdgeIntersect(Line line, INavigationEntity traveller)
	{
		Vector3 direction = line.destination - line.origin;
		Vector3 centre = playerPosition;
		foreach (PolygonEdge edge in edges)
		{
			float alongEdge = edge.GetEdgeIntersect(line);
			Vector3 from = edge.from.position;
			Vector3 along = edge.to.position - from;
			Vector3 outward = new Vector3(along.z, 0f, -along.x);
			if (Vector3.Dot(outward, centre - from) > 0f)
			{
				outward = -outward;
			}
			if (alongEdge >= 0f && alongEdge <= 1f && Vector3.Dot(outward, direction) > 0f
				&& Vector3.Dot(outward, line.destination - from) >= 0f)
			{
				return edge.polygon != null && edge.polygon.IsAccessibleFor(traveller) ? edge : null;
			}
		}
		return null;
	}

	public static PolygonEdge GetNeighbourEdge(NavigationPolygon from, NavigationPolygon to)
	{
		return from.edges.Find(edge => edge.polygon == to);
	}

	/// <summary>
	/// The point of the border nearest to the given point, moved a little inwards so that it lies
	/// in this polygon rather than on the border it may share with a neighbour.
	/// </summary>
	public Vector3 GetClosestPointOnEdges(Vector3 point)
	{
		Vector3 closest = point;
		float closestSqr = Mathf.Infinity;
		foreach (PolygonEdge edge in edges)
		{
			float t;
			Vector3 onEdge = Line.ClosestPointOnLineSegment(point, edge.from.position, edge.to.position, out t);
			if ((onEdge - point).sqrMagnitude < closestSqr)
			{
				closestSqr = (onEdge - point).sqrMagnitude;
				closest = onEdge;
			}
		}
		return closest + (playerPosition - closest).normalized * 0.1f;
	}

	public void DrawEdges(Color color)
	{
		Gizmos.color = color;
		foreach (PolygonEdge edge in edges)
		{
			Gizmos.DrawLine(edge.from.position, edge.to.position);
		}
	}
}
