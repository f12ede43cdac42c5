/*
 * Passes the attached collider's bounds to GizmosUtils.DrawBounds whenever gizmos are drawn.
 */
using UnityEngine;

public class BoundsGizmos : GizmosComponent
{
	protected override void DrawGizmos()
	{
		GizmosUtils.DrawBounds(collider.bounds);
	}
}
