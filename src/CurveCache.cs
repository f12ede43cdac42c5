/*
 * Stores a compound curve as components so it can be rebuilt later. CacheCurve clears the
 * MonoBehaviours on a child object named "Cache", adds one BezierData or LineData component per
 * Bezier or Line piece, copies that piece's points and precomputed values into it, and records it
 * in data. GetCurveFromCache turns each stored piece back into a curve and wraps them all in a new
 * CompoundedCurve. Only Bezier and Line pieces survive a round trip.
 */
using UnityEngine;
using System.Collections.Generic;
using SLinq;

public class CurveCache : MonoBehaviour
{
	public abstract class CurvePiece : MonoBehaviour
	{ public abstract ICurve ToCurve(); }

	public List<CurvePiece> data;

	private GameObject _holder;
	/// <summary>
	/// Finds the child named "Cache", or creates and parents one if there is none, then reuses it
	/// on later calls.
	/// </summary>
	GameObject holder {
		get {
			if (_holder==null) {
				var dataTransform = transform.FindChild("Cache");
				if (dataTransform != null) {
					_holder = dataTransform.gameObject;
				}

				if (_holder==null) {
					_holder = new GameObject("Cache");
					_holder.transform.parent = transform;
				}
			}
			return _holder;
		}
	}

	public CompoundedCurve GetCurveFromCache()
	{
		return new CompoundedCurve(data.Select((cp)=>cp.ToCurve()));
	}

	public void CacheCurve(CompoundedCurve curve)
	{
		data = new List<CurvePiece>();
		// Every MonoBehaviour on the holder is destroyed, which removes the pieces from earlier
		// caching and also any other behaviour placed on that object.
		foreach (var c in holder.GetComponents<MonoBehaviour>())
			GameObject.DestroyImmediate(c);

		foreach (var c in curve.GetCurves()) {
			// Pieces of any other curve type are skipped, so they are missing from the rebuilt
			// curve.
			if (c is Bezier) {
				data.Add(BezierData.Create (c as Bezier, holder));
			} else if (c is Line) {
				data.Add(LineData.Create (c as Line, holder));
			} 
		}
	}
}

public class BezierData : CurveCache.CurvePiece
{
	public Vector3 origin;
	public Vector3 destination;
	public Vector3 controlPoint1;
	public Vector3 controlPoint2;

	public float len;
	public Vector3 fp1;
	public Vector3 fp2;
	public Vector3 q0;
	public Vector3 q1;
	public Vector3 q2;

    public override ICurve ToCurve()
    {
		// Restores the stored length and helper points as well as the four control points.
		return new Bezier (origin, destination, controlPoint1, controlPoint2, len, fp1, fp2, q0, q1, q2);
    }

	public static BezierData Create (Bezier bezier, GameObject obj)
	{
		var b = obj.AddComponent<BezierData> ();
		b.origin = bezier.origin;
		b.destination = bezier.destination;
		b.controlPoint1 = bezier.controlPoint1;
		b.controlPoint2 = bezier.controlPoint2;
		b.len = bezier.length;
		b.fp1 = bezier.fp1;
		b.fp2 = bezier.fp2;
		b.q0 = bezier.q0;
		b.q1 = bezier.q1;
		b.q2 = bezier.q2;
		return b;
	}
}

public class LineData : CurveCache.CurvePiece
{
	public Vector3 origin;
	public Vector3 destination;
	public float len;

    public override ICurve ToCurve()
    {
        return new Line(origin, destination, len);
    }

	public static LineData Create (Line line, GameObject go)
	{
		var b = go.AddComponent<LineData> ();
		b.origin = line.origin;
		b.destination = line.destination;
		b.len = line.length;
		return b;
	}
}
