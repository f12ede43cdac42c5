// Stand-in for Unity's Vector4, as shader properties take it: the callers only pass and read Vector3s, so w (0) is not kept.
namespace UnityEngine
{
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;

		public Vector4(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z); }
		public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }
	}
}
