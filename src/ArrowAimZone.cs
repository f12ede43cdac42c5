/*
 * Marks a circular target area on the XZ plane and returns a new random point inside it on each
 * aimPoint read; the gizmos draw the circle in red.
 */
using UnityEngine;

public class ArrowAimZone : MonoBehaviour
{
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
	
	[SerializeField]
	private float _radius = 2f;
	public float radius { get { return _radius; } }
	
	public Vector3 aimPoint
	{
		get
		{
			Vector3 point = trans.position;
			// Example: radius 2 and unit point (0.5, -0.3) give an offset of (1, -0.6). The
			// circle's y is added to world z, and the height is kept.
			Vector2 circlePoint = Random.insideUnitCircle * radius;
			
			point.x += circlePoint.x;
			point.z += circlePoint.y;
			
			return point;
		}
	}

	
// Gizmos
	
	private void OnDrawGizmosSelected()
	{
		DrawGizmos(1f);
	}
	
	private void OnDrawGizmos()
	{
		DrawGizmos(0.5f);
	}
	
	private void DrawGizmos(float alpha)
	{
		Color color = Color.red;
		color.a = alpha;
		Gizmos.color = color;
		GizmosUtils.DrawCircleXZ(trans.position, radius);
	}
}
