using UnityEngine;

/// <summary>
/// A character's or target's presence on the navigation mesh; collects the frame's moves into a
/// displacement kept on the mesh, for the character movers to apply.
/// </summary>
public class NavigationEntity : MonoBehaviour, INavigationEntity
{
	/// <summary>
	/// Takes part in flocking.
	/// </summary>
	public bool isActive;

	public bool allowFlockingDisplacement;

	public bool forceOnMesh = true;

	private Transform _trans;
	private Transform trans
	{
		get
		{
			if (_trans == null)
			{
				_trans = transform;
			}
			return _trans;
		}
	}

	public Vector3 position
	{
		get { return trans.position; }
		set { trans.position = value; }
	}

	public NavigationPolygon currentPolygon { get; set; }

	public GameObject connectedGameObject
	{
		get { return gameObject; }
	}

	/// <summary>
	/// Set by FlockCreator.AddToFlock; the flock pushes its active members apart.
	/// </summary>
	public FlockCreator flock;

	private Vector3 frameDisplacement = Vector3.zero;
	private int displacementFrame = -1;

	/// <summary>
	/// This frame's moves added up, plus the flock's push while flocking displacement is allowed,
	/// kept on the mesh.
	/// </summary>
	public Vector3 displacement
	{
		get
		{
			Vector3 delta = displacementFrame == Time.frameCount ? frameDisplacement : Vector3.zero;
			if (flock != null && isActive && allowFlockingDisplacement)
			{
				delta += flock.GetSeparation(this) * Time.deltaTime;
			}
			return CalculateClampedVector(delta);
		}
	}

	public void Move(Vector3 delta)
	{
		if (displacementFrame != Time.frameCount)
		{
			frameDisplacement = Vector3.zero;
			displacementFrame = Time.frameCount;
		}
		frameDisplacement += delta;
	}

	/// <summary>
	/// The part of delta that keeps the entity on the mesh; off a mesh, or not forced on it, all of it.
	/// A move that would leave the mesh ends just inside the current polygon's nearest edge instead,
	/// so the entity slides along the border.
	/// </summary>
	public Vector3 CalculateClampedVector(Vector3 delta)
	{
		if (!forceOnMesh || currentPolygon == null || NavigationMesh.FindPolygonForPoint(position + delta) != null)
		{
			return delta;
		}
		Vector3 onEdge = currentPolygon.GetClosestPointOnEdges(position + delta);
		return new Vector3(onEdge.x - position.x, delta.y, onEdge.z - position.z);
	}

	/// <summary>
	/// Keeps currentPolygon on the polygon under the entity; off the mesh it stays the last one.
	/// </summary>
	protected virtual void Update()
	{
		if (currentPolygon == null || !currentPolygon.Contains(position))
		{
			NavigationPolygon polygon = NavigationMesh.FindPolygonForPoint(position);
			if (polygon != null)
			{
				currentPolygon = polygon;
			}
		}
	}
}
