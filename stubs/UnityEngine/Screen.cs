// Stand-in for Unity's Screen: the size and dpi the host gives, the cursor's visibility and full-screen mode.
namespace UnityEngine
{
	public static class Screen
	{
		private static int _width = 1024;
		private static int _height = 768;
		private static float _dpi;

		public static int width { get { return _width; } }
		public static int height { get { return _height; } }

		// 0 when the device does not report it.
		public static float dpi { get { return _dpi; } }

		public static bool showCursor { get; set; } = true;

		public static bool fullScreen { get; set; }

		internal static void Set(int width, int height, float dpi)
		{
			_width = width;
			_height = height;
			_dpi = dpi;
		}
	}

	public static partial class Host
	{
		public static void SetScreen(int width, int height, float dpi)
		{
			Screen.Set(width, height, dpi);
		}
	}
}
