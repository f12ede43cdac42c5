// Stand-in for Unity's Plane: a plane through a point, kept as its unit normal (all its callers read).
namespace UnityEngine
{
	public struct Plane
	{
		public Vector3 normal;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
		}
	}
}
