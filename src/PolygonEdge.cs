using UnityEngine;

/// <summary>
/// An edge of a navigation polygon, from one corner to the other, leading into the polygon across it.
/// </summary>
public class PolygonEdge
{
	public Transform from;
	public Transform to;
	public NavigationPolygon polygon;

	/// <summary>
	/// Where the line (extended) crosses this edge on the XZ plane, as a fraction from 'from' (0) to 'to' (1).
	/// </summary>
	public float GetEdgeIntersect(Line line)
	{
		Vector3 edge = to.position - from.position;
		Vector3 direction = line.destination - line.origin;
		return CrossXZ(line.origin - from.position, direction) / CrossXZ(edge, direction);
	}

	private static float CrossXZ(Vector3 a, Vector3 b)
	{
		return a.x * b.z - a.z * b.x;
	}
}
