using UnityEngine;

/// <summary>
/// A straight segment from origin to destination.
/// </summary>
public class Line : ICurve
{
	private Vector3 _origin;
	private Vector3 _destination;
	private float _length = -1f;

	public Vector3 origin
	{
		get { return _origin; }
	}

	public Vector3 destination
	{
		get { return _destination; }
		set { _destination = value; _length = -1f; }
	}

	public float length
	{
		get
		{
			if (_length < 0f)
			{
				_length = Vector3.Distance(_origin, _destination);
			}
			return _length;
		}
	}

	public Line(Vector3 origin, Vector3 destination)
	{
		_origin = origin;
		_destination = destination;
	}

	public Line(Vector3 origin, Vector3 destination, float length) : this(origin, destination)
	{
		_length = length;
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
