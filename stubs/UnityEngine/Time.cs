// Plain stand-in for the Unity engine: Time.
namespace UnityEngine
{
	public static class Time
	{
		public static float time, fixedTime, deltaTime, unscaledTime, unscaledDeltaTime, realtimeSinceStartup;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;

		/// <summary>
		/// Never advances fixedTime, unlike Unity's fixed steps.
		/// </summary>
		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
	}
}
