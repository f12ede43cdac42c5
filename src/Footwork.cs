/*
 * Reports the foot positions flattened to the root's height and which foot is in front along the
 * root's local z axis. Editor gizmos draw an arrow at each foot, tinted blue for the front foot
 * and white for the back foot.
 */
using UnityEngine;
using System;

public class Footwork : MonoBehaviour
{
	public enum Footing { Left, Right }
	
	public Transform root;
	public Transform rightFoot;
	public Transform leftFoot;
	
	public Vector3 rightFootPosition { get { return GetFootPosition(rightFoot); } }
	
	public Vector3 leftFootPosition { get { return GetFootPosition(leftFoot); } }

	private Vector3 GetFootPosition(Transform foot)
	{
		// Keeps the foot's x and z but takes y from the root, so both feet lie in one plane.
		return new Vector3(foot.position.x, root.position.y, foot.position.z);
	}
	
	public Footing footing
	{ 
		get 
		{
			Vector3 leftFootLocal = root.InverseTransformPoint(leftFootPosition);
			Vector3 rightFootLocal = root.InverseTransformPoint(rightFootPosition);
			// Example: a left local z of 0.3 and a right of -0.1 give Left; equal z values give
			// Right.
			return leftFootLocal.z > rightFootLocal.z ? Footing.Left : Footing.Right;
		}
	}
	
	private void OnDrawGizmos()
	{
		DrawGizmos(0.6f);
	}
	
	private void OnDrawGizmosSelected()
	{
		DrawGizmos(1f);
	}
	
	private void DrawGizmos(float alpha)
	{
		Transform frontFoot = (footing == Footing.Left) ? leftFoot : rightFoot;
		Color frontFootColor = new Color(0.5f, 0.5f, 1f, alpha);
		Color backFootColor = new Color(1f, 1f, 1f, alpha);
		
		// Right Foot
		Gizmos.color = (frontFoot == rightFoot) ? frontFootColor : backFootColor;
		GizmosUtils.DrawArrowXZ(rightFootPosition, Math.FlattenY(rightFoot.up), 0.2f);
		
		// Left Foot
		Gizmos.color = (frontFoot == leftFoot) ? frontFootColor : backFootColor;
		GizmosUtils.DrawArrowXZ(leftFootPosition, Math.FlattenY(leftFoot.up), 0.2f);
	}
}
