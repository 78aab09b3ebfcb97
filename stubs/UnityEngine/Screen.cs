// Plain stand-in for the Unity engine: Screen, Resolution.
namespace UnityEngine
{
	public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static float dpi = 96f;
		public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;
		public static Resolution[] resolutions = { new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } };

		public static bool fullScreen
		{
			get { return fullScreenMode != FullScreenMode.Windowed; }
			set { fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed; }
		}
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }

		/// <summary>
		/// Applies at once and ignores refreshRate, unlike Unity, which changes resolution at the
		/// frame's end.
		/// </summary>
		public static void SetResolution(int w, int h, FullScreenMode mode, int refreshRate = 0)
		{
			width = w;
			height = h;
			fullScreenMode = mode;
		}
	}
}
