using UnityEngine;

/// <summary>
/// The level's walkable area, made of the NavigationPolygons below it.
/// </summary>
public class NavigationMesh : MonoBehaviour
{
	private static NavigationMesh _current;
	private static NavigationMesh current
	{
		get
		{
			if (_current == null)
			{
				_current = FindObjectOfType<NavigationMesh>();
			}
			return _current;
		}
	}

	private NavigationPolygon[] _polygons;
	public NavigationPolygon[] polygons
	{
		get { return _polygons = _polygons ?? GetComponentsInChildren<NavigationPolygon>(); }
	}

	/// <summary>
	/// The used polygon the point lies in on the XZ plane; null off the mesh or without one.
	/// </summary>
	public static NavigationPolygon FindPolygonForPoint(Vector3 point)
	{
		if (current == null)
		{
			return null;
		}
		foreach (NavigationPolygon polygon in current.polygons)
		{
			if (polygon.used && polygon.Contains(point))
			{
				return polygon;
			}
		}
		return null;
	}
}
