using UnityEngine;

/// <summary>
/// Gizmo shapes lying in the XZ plane, drawn with the current Gizmos colour and matrix.
/// </summary>
public static class GizmosUtils
{
	private const int CIRCLE_SEGMENTS = 32;

	public static void DrawArrowXZ(Vector3 from, Vector3 vector, float headLength = 0.25f)
	{
		DrawArrowXZ(from, vector, headLength, headLength);
	}

	/// <summary>
	/// A line from 'from' along 'vector' with a head of the given length and width at its end.
	/// </summary>
	public static void DrawArrowXZ(Vector3 from, Vector3 vector, float headLength, float headWidth)
	{
		Vector3 to = from + vector;
		Gizmos.DrawLine(from, to);

		Vector3 dir = vector.FlattenY().normalized;
		Vector3 side = new Vector3(dir.z, 0f, -dir.x) * (headWidth * 0.5f);
		Vector3 back = to - dir * headLength;
		Gizmos.DrawLine(to, back + side);
		Gizmos.DrawLine(to, back - side);
	}

	public static void DrawCircleXZ(Vector3 center, float radius)
	{
		Vector3 previous = center + new Vector3(radius, 0f, 0f);
		for(int i = 1; i <= CIRCLE_SEGMENTS; i++)
		{
			float angle = i * 2f * Mathf.PI / CIRCLE_SEGMENTS;
			Vector3 next = center + new Vector3((float)System.Math.Cos(angle) * radius, 0f, (float)System.Math.Sin(angle) * radius);
			Gizmos.DrawLine(previous, next);
			previous = next;
		}
	}

	public static void DrawRingXZ(Vector3 center, float innerRadius, float outerRadius)
	{
		DrawCircleXZ(center, innerRadius);
		DrawCircleXZ(center, outerRadius);
	}

	public static void DrawBounds(Bounds bounds)
	{
		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}
}
