/*
 * Holds one cubic Bezier piece whose length and coefficients were computed elsewhere; the
 * constructor only stores them. As an ICurve it can be a piece of a CompoundedCurve.
 */
using UnityEngine;

/// <summary>
/// A cubic Bezier curve with its precomputed length and coefficients.
/// </summary>
public class Bezier : ICurve
{
	public Vector3 origin;
	public Vector3 destination;
	public Vector3 controlPoint1;
	public Vector3 controlPoint2;
	public float length;
	public Vector3 fp1;
	public Vector3 fp2;
	public Vector3 q0;
	public Vector3 q1;
	public Vector3 q2;

	/// <summary>
	/// Arguments come in field order and are stored as given, unchecked against each other.
	/// </summary>
	public Bezier(Vector3 origin, Vector3 destination, Vector3 controlPoint1, Vector3 controlPoint2, float length,
		Vector3 fp1, Vector3 fp2, Vector3 q0, Vector3 q1, Vector3 q2)
	{
		this.origin = origin;
		this.destination = destination;
		this.controlPoint1 = controlPoint1;
		this.controlPoint2 = controlPoint2;
		this.length = length;
		this.fp1 = fp1;
		this.fp2 = fp2;
		this.q0 = q0;
		this.q1 = q1;
		this.q2 = q2;
	}
}
