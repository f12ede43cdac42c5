using UnityEngine;

/// <summary>
/// Small vector and number helpers, usable as statics or extensions.
/// </summary>
public static class Math
{
	public static Vector3 FlattenY(this Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}

	/// <summary>
	/// Modulo that stays in 0..m-1 for negative values too, e.g. -1 mod 3 is 2.
	/// </summary>
	public static int MathMod(int value, int m)
	{
		return (value % m + m) % m;
	}

	/// <summary>
	/// False for vectors too short for normalized to give a unit vector.
	/// </summary>
	public static bool IsNormalizable(this Vector3 v)
	{
		return v.magnitude > 1e-5f;
	}

	/// <summary>
	/// The direction with its part along the plane's normal removed.
	/// </summary>
	public static Vector3 ProjectDirection(this Plane plane, Vector3 direction)
	{
		return direction - plane.normal * Vector3.Dot(direction, plane.normal);
	}

	public static bool Contains(this LayerMask mask, int layer)
	{
		return (mask.value & (1 << layer)) != 0;
	}
}
