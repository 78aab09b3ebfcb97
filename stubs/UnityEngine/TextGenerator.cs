// Plain stand-in for the Unity engine: TextGenerator (width estimated from font size, nothing laid out).
namespace UnityEngine
{
	public struct TextGenerationSettings
	{
		public Font font;
		public int fontSize;
		public float scaleFactor;
		public Vector2 generationExtents;
	}

	public class TextGenerator
	{
		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			return (str ?? "").Length * settings.fontSize * 0.5f * (settings.scaleFactor == 0 ? 1f : settings.scaleFactor);
		}
		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			return settings.fontSize * 1.2f * (settings.scaleFactor == 0 ? 1f : settings.scaleFactor);
		}
	}
}
