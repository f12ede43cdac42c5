// Stand-in for Unity's Screen: the size and dpi the host gives, the cursor's visibility and full-screen mode.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;

		// 0 when the device does not report it.
		public static float dpi { get; internal set; }

		public static bool showCursor { get; set; } = true;

		public static bool fullScreen { get; set; }
	}

	public static partial class Host
	{
		public static void SetScreen(int width, int height, float dpi)
		{
			Screen.width = width;
			Screen.height = height;
			Screen.dpi = dpi;
		}
	}
}
