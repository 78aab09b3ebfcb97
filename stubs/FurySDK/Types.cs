// Plain stand-in for the publisher's platform SDK: requests, user, ids, languages, localisation service and settings types.
using System;

namespace FuryStudios.FurySDK
{
	public interface IAsyncRequest
	{
		event Action OnComplete;
	}

	class AsyncRequest : IAsyncRequest
	{
		public event Action OnComplete;

		public void Complete() { OnComplete?.Invoke(); }
	}

	public class User
	{
		public string name;
	}

	public enum SignInOptions { SignIn }

	public enum Language { English }

	public struct TextID { }

	public struct AchievementID
	{
		public readonly string id;

		AchievementID(string id) { this.id = id; }

		public static explicit operator AchievementID(string id) { return new AchievementID(id); }
	}

	public interface ILocalisationService
	{
		Language DefaultLanguage { get; }
		bool IsLanguageSupported(Language language);
		string Translate(TextID text);
		string Translate(TextID text, Language language);
	}
}

namespace FuryStudios.FurySDK.Settings
{
	public class PlatformSettings : UnityEngine.ScriptableObject { }
}
