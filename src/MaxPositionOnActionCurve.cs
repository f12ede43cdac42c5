/*
 * Exposes the world positions of two marker transforms as minimum and maximum bounds, draws them
 * as red and green gizmo spheres, and can pass them to GameCamFreeOffset cameras.
 */
using UnityEngine;

public class MaxPositionOnActionCurve : MonoBehaviour
{
	[SerializeField]
	private GameCamFreeOffset[] cams;

	[SerializeField]
	private Transform minPosition;

	[SerializeField]
	private Transform maxPosition;

	public Vector3 MinPosition
	{
		get
		{
			return minPosition.position;
		}
	}

	public Vector3 MaxPosition
	{
		get
		{
			return maxPosition.position;
		}
	}

	/// <summary>
	/// Skips the loop when no camera array is assigned; each camera receives the markers' current
	/// positions.
	/// </summary>
	void Ignore()
	{
		if( cams != null )
		{
			foreach( var cam in cams )
			{
				cam.SetBoundaries( MinPosition, MaxPosition );
			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere( minPosition.position, 1f );

		Gizmos.color = Color.green;
		Gizmos.DrawSphere( maxPosition.position, 1f );
	}
}
