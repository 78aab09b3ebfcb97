/*
 * Checks achievement unlocking end to end by running unlock actions in a test game, then reading
 * the platform SDK's achievement table and the profile file under the persistent data path. Links
 * between achievements are set on the PersistentDataHandler before any unlock runs. A restart then
 * shows that the saved profile is read back. The profile text holds two bar-separated values, and
 * both the reset actions and the debug reset key bring it back to "0|0".
 */
using System.Collections.Generic;
using System.IO;
using AC;
using FuryStudios;
using FuryStudios.FurySDK;
using UnityEngine;
using Xunit;

public class AchievementsTests
{
	/// <summary>
	/// With reset false the action unlocks the achievement named by the string. With reset true the
	/// same action clears it, as the reset asserts show.
	/// </summary>
	static ActionUnlockAchievement Unlock(string name, bool reset = false)
	{
		ActionUnlockAchievement a = ScriptableObject.CreateInstance<ActionUnlockAchievement>();
		a.Identifier = name;
		a.bResetUnlock = reset;
		return a;
	}

	[Fact]
	public void UnlocksAreSavedToTheProfileAndReadBack()
	{
		GameObject engine = TestGame.Start();
		PersistentDataHandler handler = engine.GetComponent<PersistentDataHandler>();
		// The link list is replaced only between disable and enable, so the handler is running
		// again with the new links in place before the unlocks run.
		handler.enabled = false;
		handler.linkedAchievements = new[] { new PersistentDataHandler.LinkedAchievements
		{
			// HowManyRequired 2 means both day achievements must be unlocked before FinishGame is,
			// which gives the three entries counted after the restart.
			Prerequisites = new[] { eAchievement.FinishDayOne, eAchievement.FinishDayTwo }, HowManyRequired = 2, Unlock = eAchievement.FinishGame
		} };
		handler.enabled = true;

		TestGame.Run(Unlock("FinishDayOne"), Unlock("FinishDayTwo"));

		Assert.Equal(1f, Platform.SDK.achievements[(AchievementID)"FinishGame"]);
		Assert.Equal("19|0", File.ReadAllText(Path.Combine(Application.persistentDataPath, "profile.dat")));

		// After the restart the state can only come from the profile file, so the FinishGame check
		// shows the saved value round-trips.
		TestGame.Restart();
		Assert.True(PersistentDataHandler.IsAchievementAchieved((int)eAchievement.FinishGame));
		Assert.Equal(3, Platform.SDK.achievements.Count);
	}

	[Fact]
	public void PrerequisitesPastTheCountAreSavedAndResetsUnlockNothing()
	{
		GameObject engine = TestGame.Start();
		PersistentDataHandler handler = engine.GetComponent<PersistentDataHandler>();
		handler.enabled = false;
		handler.linkedAchievements = new[] { new PersistentDataHandler.LinkedAchievements
		{
			// A count of 1 is already met by FinishDayOne alone, yet the profile must still record
			// FinishDayTwo, which is unlocked after the count is met.
			Prerequisites = new[] { eAchievement.FinishDayOne, eAchievement.FinishDayTwo }, HowManyRequired = 1, Unlock = eAchievement.FinishGame
		} };
		handler.enabled = true;
		string profile = Path.Combine(Application.persistentDataPath, "profile.dat");

		TestGame.Run(Unlock("FinishDayOne"), Unlock("FinishDayTwo"));
		Assert.Equal("19|0", File.ReadAllText(profile));

		// Resetting the linked FinishGame and one prerequisite must leave the other prerequisite
		// saved and must not unlock FinishGame again.
		TestGame.Run(Unlock("FinishGame", true), Unlock("FinishDayOne", true));
		Assert.Equal("2|0", File.ReadAllText(profile));
	}

	[Fact]
	public void CheckLeadsToTheUIAfterSignInAndUnknownNamesChangeNothing()
	{
		TestGame.Start();
		ActionIsAchievementUnlocked check = ScriptableObject.CreateInstance<ActionIsAchievementUnlocked>();
		check.achievement = (int)eAchievement.FinishDayThree;
		check.endings.Add(new ActionEnd(false));
		check.endings.Add(new ActionEnd(true));
		ActionAchievementDisplay display = ScriptableObject.CreateInstance<ActionAchievementDisplay>();

		// The unknown name must add nothing to the SDK table and must not start a sign-in.
		TestGame.Run(Unlock("NoSuchAchievement"), check, display);
		Assert.Empty(Platform.SDK.achievements);
		Assert.False(Platform.SDK.IsUserSigningIn);

		// The display is expected to wait for sign-in, so the UI count stays 0 until
		// CompleteSignIn runs.
		TestGame.Run(Unlock("FinishDayThree"), check, display);
		Assert.Equal(0, Platform.SDK.achievementsUIShown);
		Platform.SDK.CompleteSignIn("Kathy");
		Assert.Equal(1, Platform.SDK.achievementsUIShown);

		TestGame.Run(Unlock("FinishDayThree", true));
		Assert.Empty(Platform.SDK.achievements);
		Assert.Equal("0|0", File.ReadAllText(Path.Combine(Application.persistentDataPath, "profile.dat")));
	}

	[Fact]
	public void DebugKeysUnlockAndResetBothMasks()
	{
		TestGame.Start();
		new GameObject("Debug").AddComponent<DebugKeys>();
		string profile = Path.Combine(Application.persistentDataPath, "profile.dat");

		// F9 sets every bit of both fields: uint.MaxValue gives 32 bits and 255 gives 8, making
		// 40. Index 39 is the last achieved one and 40 lies past the end.
		Input.pressedKeys.Add(KeyCode.F9);
		TestGame.Frames(1);
		Assert.Equal(uint.MaxValue + "|255", File.ReadAllText(profile));
		Assert.True(PersistentDataHandler.IsAchievementAchieved(39));
		Assert.False(PersistentDataHandler.IsAchievementAchieved(40));

		// F10 clears both fields back to zero.
		Input.pressedKeys.Add(KeyCode.F10);
		TestGame.Frames(1);
		Assert.Equal("0|0", File.ReadAllText(profile));
	}
}
