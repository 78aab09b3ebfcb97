// Plain stand-in for the publisher's platform SDK: Platform and the SDK object (sign-in, achievements, achievements UI, links; no service behind it).
using System;
using System.Collections.Generic;
using FuryStudios.FurySDK;
using FuryStudios.FurySDK.Settings;

namespace FuryStudios
{
	public static class Platform
	{
		public static FurySDK.Platform.SDK SDK { get; private set; }
		public static event Action OnSDKInit;

		// Test hook: the next run starts with no SDK, as a fresh process does.
		public static void Reset() { SDK = null; }

		// A second call starts afresh: no user, no unlocks.
		public static void Init(PlatformSettings settings)
		{
			SDK = new FurySDK.Platform.SDK();
			OnSDKInit?.Invoke();
		}
	}
}

namespace FuryStudios.FurySDK.Platform
{
	public class SDK
	{
		public static readonly List<string> openedURLs = new List<string>();

		// Progress by achievement; SetAchievementProgress records it, LockAchievement removes it.
		public readonly Dictionary<AchievementID, float> achievements = new Dictionary<AchievementID, float>();
		public int achievementsUIShown;
		public User User { get; private set; }
		public bool IsUserSigningIn { get { return signIn != null; } }
		AsyncRequest signIn;

		public static void OpenURL(string url) { openedURLs.Add(url); }

		// The request stays open until a test calls CompleteSignIn.
		public IAsyncRequest SignIn(SignInOptions options)
		{
			if (signIn == null) signIn = new AsyncRequest();
			return signIn;
		}

		// Test hook: ends the open sign-in with this user, or with none when userName is null.
		public void CompleteSignIn(string userName)
		{
			User = userName == null ? null : new User { name = userName };
			AsyncRequest r = signIn;
			signIn = null;
			r?.Complete();
		}

		public void ShowAchievementsUI() { achievementsUIShown++; }
		public void SetAchievementProgress(AchievementID id, float progress) { achievements[id] = progress; }
		public void LockAchievement(AchievementID id) { achievements.Remove(id); }
	}
}
