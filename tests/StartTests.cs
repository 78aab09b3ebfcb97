/*
 * Checks start-up and the main-menu components. A restart must set up the platform SDK, read
 * achievement data from the profile file, load the splash scene and hide the cursor. In a menu
 * scene, Continue shows only while the last save exists. In game, the pause dim fades in and out,
 * any key except the ignored one runs the title list, and Wishlist opens the store page through
 * the SDK.
 */
using System.IO;
using AC;
using FuryStudios;
using FuryStudios.FurySDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartInitialisesPlatformReadsProfileAndLoadsSplash()
	{
		TestGame.Start();
		// profile.dat is written before the restart so that start-up reads it, and its first field
		// becomes AchievementData 9.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "profile.dat"), "9|0");

		TestGame.Restart();

		Assert.NotNull(Platform.SDK);
		Assert.Equal(9u, PersistentDataHandler.AchievementData);
		Assert.Equal(2, Platform.SDK.achievements.Count);
		Assert.Equal("Splash", SceneManager.GetActiveScene().name);
		Assert.False(Cursor.visible);
	}
}

public class MainMenuTests
{
	/// <summary>
	/// Gives the test scene a SceneSettings with the chosen isMenuScene flag.
	/// </summary>
	static GameObject MenuScene(bool isMenuScene)
	{
		GameObject scene = new GameObject("Scene");
		scene.AddComponent<SceneSettings>().isMenuScene = isMenuScene;
		return scene;
	}

	[Fact]
	public void ContinueShowsOnlyWhileTheLastSaveExists()
	{
		TestGame.Start();
		SaveSystem.SaveNewGame(true, "A", null);
		MenuScene(true);
		Image background = new GameObject("Bg").AddComponent<Image>();
		background.gameObject.AddComponent<SetMainMenuSettings>().Background = background;
		Text version = new GameObject("Version").AddComponent<Text>();
		version.gameObject.AddComponent<ShowVersion>();
		MenuElement resume = PlayerMenus.GetElementWithName("Pause", "ResumeButton");
		resume.IsVisible = false;
		// The resume button is hidden first so the test can see the existing save turn it back on.
		TestGame.Frames(2);

		Assert.True(resume.IsVisible);
		Assert.Equal(.75f, background.color.a, 3);
		Assert.Equal("v. 1.0.0.0000 ", version.text);
		Assert.True(version.enabled);

		// Deleting that save hides the button on the next frame.
		KickStarter.saveSystem.DeleteSave(0);
		TestGame.Frames(1);
		Assert.False(resume.IsVisible);
	}

	[Fact]
	public void PauseDimsTheGameAndReturningClearsIt()
	{
		TestGame.Start();
		MenuScene(false);
		GameObject ui = new GameObject("InGameUI");
		ui.AddComponent<MainMenuButton>();
		Image dim = new GameObject("Dim").AddComponent<Image>();
		// Half alpha is the dim's target: it reads 0 until Pause opens, then fades back to 0.5
		// within 40 frames with raycasts on.
		dim.color = new Color(0, 0, 0, .5f);
		PausedBackground paused = dim.gameObject.AddComponent<PausedBackground>();
		paused.FadeImage = dim;
		paused.FadeTime = .5f;
		TestGame.Frames(2);
		Assert.False(PlayerMenus.GetElementWithName("InGame", "MenuButton").IsVisible);
		Assert.Equal(0f, dim.color.a);

		PlayerMenus.GetMenuWithName("Pause").TurnOn();
		TestGame.Frames(40);
		Assert.Equal(.5f, dim.color.a, 3);
		Assert.True(dim.raycastTarget);

		// Returning fades the dim to 0 and stops it from blocking clicks.
		paused.SetPauseReturning();
		TestGame.Frames(40);
		Assert.Equal(0f, dim.color.a, 3);
		Assert.False(dim.raycastTarget);
	}

	[Fact]
	public void AnyKeyButTheIgnoredOneCallsItsListAndWishlistOpensTheStorePage()
	{
		TestGame.Start();
		GameObject title = new GameObject("Title");
		CheckAnyKey anyKey = title.AddComponent<CheckAnyKey>();
		anyKey.ignoredButton = "Menu";
		anyKey.actionList = title.AddComponent<CallAL>();
		anyKey.actionList.ALToRun = TestGame.FlagList((ePuzzleFlag)5);
		title.SetActive(false);
		title.AddComponent<TranslatedImage>().Translations = new TranslationImages();
		title.AddComponent<OpenLink>();
		title.SetActive(true);
		TestGame.Frames(1);
		Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);

		// The ignored Menu button must not run the list, while Submit must, solving flag 5.
		player.SetButton("Menu", true);
		TestGame.Frames(3);
		Assert.False(PuzzleFlags.IsSolved(5));
		player.SetButton("Menu", false);
		player.SetButton("Submit", true);
		TestGame.Frames(3);
		Assert.True(PuzzleFlags.IsSolved(5));

		// Clicking Wishlist must record the store page among the SDK's opened URLs.
		PlayerMenus.GetElementWithName("Demo", "Wishlist").ProcessClick(PlayerMenus.GetMenuWithName("Demo"), 0, MouseState.SingleClick);
		Assert.Contains("https://www.gog.com/game/whispers_of_a_machine", FuryStudios.FurySDK.Platform.SDK.openedURLs);
	}
}
