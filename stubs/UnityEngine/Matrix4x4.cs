// Stand-in for Unity's Matrix4x4: a transform matrix (translation, rotation, scale), as Transform and Gizmos use it.
using N = System.Numerics;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		private N.Matrix4x4 m;

		public static Matrix4x4 identity { get { return new Matrix4x4 { m = N.Matrix4x4.Identity }; } }

		// Scales, then rotates, then moves, as in Unity.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			N.Matrix4x4 rotation = N.Matrix4x4.CreateFromQuaternion(new N.Quaternion(q.x, q.y, q.z, q.w));
			return new Matrix4x4 { m = N.Matrix4x4.CreateScale(s.x, s.y, s.z) * rotation * N.Matrix4x4.CreateTranslation(pos.x, pos.y, pos.z) };
		}

		public Vector3 MultiplyPoint3x4(Vector3 point)
		{
			N.Vector3 v = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), m);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}
}
