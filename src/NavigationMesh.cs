using UnityEngine;

/// <summary>
/// The level's walkable area, made of NavigationPolygons.
/// </summary>
public class NavigationMesh : MonoBehaviour
{
	public static NavigationPolygon FindPolygonForPoint(Vector3 point)
	{
		throw new System.NotImplementedException();
	}
}
