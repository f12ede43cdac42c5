// Stand-in for Unity's Time: a fixed frame step set by the host.
namespace UnityEngine
{
	public static class Time
	{
		internal static float timeField;
		internal static float deltaTimeField;
		internal static int frameCountField;
		internal static float realtimeField;

		public static float timeScale = 1f;

		public static float time { get { return timeField; } }
		public static float deltaTime { get { return deltaTimeField; } }
		public static int frameCount { get { return frameCountField; } }
		public static int renderedFrameCount { get { return frameCountField; } }
		public static float realtimeSinceStartup { get { return realtimeField; } }
	}
}
