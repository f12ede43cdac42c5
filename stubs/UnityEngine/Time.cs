// Stand-in for Unity's Time: a fixed frame step set by the host.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static int renderedFrameCount { get { return frameCount; } }
		public static float realtimeSinceStartup { get; internal set; }
	}
}
