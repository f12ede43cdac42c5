using UnityEngine;

/// <summary>
/// A straight segment from origin to destination.
/// </summary>
public class Line : ICurve
{
	private float storedLength = -1f;

	public Vector3 origin { get; private set; }

	public Vector3 destination { get; set; }

	/// <summary>
	/// The length the line was made with, else the distance between its ends.
	/// </summary>
	public float length
	{
		get { return storedLength >= 0f ? storedLength : Vector3.Distance(origin, destination); }
	}

	public Line(Vector3 origin, Vector3 destination)
	{
		this.origin = origin;
		this.destination = destination;
	}

	public Line(Vector3 origin, Vector3 destination, float length) : this(origin, destination)
	{
		storedLength = length;
	}

	/// <summary>
	/// The point of segment a-b nearest to point; t is its fraction from a (0) to b (1).
	/// </summary>
	public static Vector3 ClosestPointOnLineSegment(Vector3 point, Vector3 a, Vector3 b, out float t)
	{
		Vector3 ab = b - a;
		float sqrLength = ab.sqrMagnitude;
		t = sqrLength > 0f ? Mathf.Clamp(Vector3.Dot(point - a, ab) / sqrLength, 0f, 1f) : 0f;
		return a + ab * t;
	}
}
