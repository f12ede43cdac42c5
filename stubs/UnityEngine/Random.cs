// Stand-in for Unity's Random: seedable random numbers; the seed starts at 0, and again at each Host.Reset, so runs repeat.
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random(0);

		public static int seed { set { generator = new System.Random(value); } }

		public static float value { get { return (float)generator.NextDouble(); } }

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// max is excluded.
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = generator.NextDouble() * 2.0 * Math.PI;
				float radius = (float)Math.Sqrt(generator.NextDouble());
				return new Vector2(radius * (float)Math.Cos(angle), radius * (float)Math.Sin(angle));
			}
		}
	}
}
