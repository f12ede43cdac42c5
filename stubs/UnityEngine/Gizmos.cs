// Stand-in for Unity's Gizmos: each drawing is recorded as text in Host.gizmosDrawn, in world space, with its colour.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			Draw("Line " + World(from) + " " + World(to));
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
			Draw("Sphere " + World(center) + " r " + radius.ToString(CultureInfo.InvariantCulture));
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			Draw("WireSphere " + World(center) + " r " + radius.ToString(CultureInfo.InvariantCulture));
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
			Draw("WireCube " + World(center) + " size " + size);
		}

		private static Vector3 World(Vector3 point)
		{
			return matrix.MultiplyPoint3x4(point);
		}

		private static void Draw(string line)
		{
			Host.gizmosDrawn.Add(line + " " + color);
		}

		internal static void EngineBeginPass()
		{
			Host.gizmosDrawn.Clear();
		}

		// Leaves the defaults for the next pass.
		internal static void EngineEndPass()
		{
			color = Color.white;
			matrix = Matrix4x4.identity;
		}
	}

	public static partial class Host
	{
		// What the last gizmo pass drew, one line a call.
		public static List<string> gizmosDrawn = new List<string>();
	}
}
