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

	public Vector3 displacement
	{
		get { throw new System.NotImplementedException(); }
	}

	public void Move(Vector3 delta)
	{
		throw new System.NotImplementedException();
	}

	public Vector3 CalculateClampedVector(Vector3 delta)
	{
		throw new System.NotImplementedException();
	}

	protected virtual void Update()
	{
		throw new System.NotImplementedException();
	}
}
