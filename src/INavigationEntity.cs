using UnityEngine;

/// <summary>
/// Something with a place on the navigation mesh: its position, the polygon it is on and its object.
/// </summary>
public interface INavigationEntity
{
	Vector3 position { get; set; }
	NavigationPolygon currentPolygon { get; }
	GameObject connectedGameObject { get; }
}
