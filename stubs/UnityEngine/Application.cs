// Plain stand-in for the Unity engine: Application.
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, WindowsEditor, OSXEditor, LinuxEditor, Switch, PS4, PS5, XboxOne, GameCoreXboxSeries, IPhonePlayer, Android }

	public static class Application
	{
		static string dataPath = Path.Combine(Path.GetTempPath(), "game-data");

		// A folder that always exists, as on a device; the start or a test may point it elsewhere.
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}
		public static string streamingAssetsPath = Path.Combine(Path.GetTempPath(), "game-data", "StreamingAssets");
		public static string version = "1.0";
		public static bool isPlaying = true;
		public static bool isMobilePlatform;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool quitRequested;
		public static string openedURL;

		public static void Quit()
		{
			quitRequested = true;
			foreach (MonoBehaviour b in Engine.behaviours.ToArray()) Engine.Call(b, "OnApplicationQuit");
		}
		public static void OpenURL(string url) { openedURL = url; }
	}
}
