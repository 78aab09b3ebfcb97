// Plain stand-in for the Unity engine: Debug.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild = true;
		/// <summary>
		/// Here context is ignored; Unity attaches messages to it.
		/// </summary>
		public static void Log(object message, Object context = null) { Console.WriteLine(message); }
		public static void LogWarning(object message, Object context = null) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message, Object context = null) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception, Object context = null) { Console.WriteLine("Exception: " + exception); }
	}
}
