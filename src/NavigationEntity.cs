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

	private NavigationPolygon _currentPolygon;
	public NavigationPolygon currentPolygon
	{
		get { return _currentPolygon; }
		set { _currentPolygon = value; }
	}

	public GameObject connectedGameObject
	{
		get { return gameObject; }
	}

	private Vector3 frameDisplacement = Vector3.zero;
	private int displacementFrame = -1;

	/// <summary>
	/// This frame's moves added up, kept on the mesh; zero in a frame without moves.
	/// </summary>
	public Vector3 displacement
	{
		get { return displacementFrame == Time.frameCount ? CalculateClampedVector(frameDisplacement) : Vector3.zero; }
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
	/// </summary>
	public Vector3 CalculateClampedVector(Vector3 delta)
	{
		if (!forceOnMesh || currentPolygon == null)
		{
			return delta;
		}
		throw new System.NotImplementedException();
	}

	protected virtual void Update()
	{
	}
}
