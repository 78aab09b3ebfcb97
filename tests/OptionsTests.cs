/*
 * Tests the Options menu and nearby components. OptionsWindow creates a canvas whose children are
 * named after Options elements, loads it into the menu and turns the menu on. It also returns a
 * hidden Window root with a Language child that holds a LanguageText variable and a
 * LanguageSelection. Tests add more children to the root before activating it, then press menu
 * elements through Click and read the language, global variables, the speech manager, slider
 * amounts and the screen.
 */
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;
using UnityEngine.UI;
using Xunit;

public class OptionsTests
{
	/// <summary>
	/// Set by OptionsWindow; Click reads it, so OptionsWindow must run first.
	/// </summary>
	static Menu options;

	// The Options menu's canvas with its buttons and toggles, and the window root of its settings.
	static GameObject OptionsWindow()
	{
		TestGame.Start();
		GameObject canvas = new GameObject("OptionsUI", typeof(Canvas));
		foreach (string name in new[] { "LanguageLeft", "LanguageRight", "ResolutionApply" })
			TestGame.Child(canvas, name, typeof(Button));
		TestGame.Child(canvas, "Fullscreen", typeof(Toggle));
		options = PlayerMenus.GetMenuWithName("Options");
		options.LoadUnityUI(canvas.GetComponent<Canvas>());
		options.TurnOn(false);
		GameObject root = TestGame.Child(canvas, "Window");
		// The root stays inactive until each test has added its own children.
		root.SetActive(false);
		GameObject language = TestGame.Child(root, "Language");
		TestGame.Vars(language, "LanguageText");
		language.AddComponent<LanguageSelection>().SetLanguageText = language.AddComponent<CallAL>();
		return root;
	}

	/// <summary>
	/// Same order as the default amounts checked after Defaults.
	/// </summary>
	static readonly string[] Sliders = { "MasterSlider", "SpeechSlider", "MusicSlider", "SFXSlider" };

	/// <summary>
	/// A single left click, slot 0, on a named Options element.
	/// </summary>
	static void Click(string element) => options.GetElementWithName(element).ProcessClick(options, 0, MouseState.SingleClick);

	[Fact]
	public void LanguageStepsAndWrapsAndTheFontFollows()
	{
		GameObject root = OptionsWindow();
		Text text = TestGame.Child(root, "Label", typeof(Text)).GetComponent<Text>();
		Font regular = new Font(), chinese = new Font();
		text.font = regular;
		text.fontSize = 8;
		text.gameObject.AddComponent<LanguageFontSwitcher>();
		// Language 8 gets its own font, which the switcher swaps in.
		KickStarter.speechManager.languageFonts[8] = chinese;
		root.SetActive(true);
		TestGame.Frames(1);
		Variables vars = root.GetComponentInChildren<Variables>();

		// Stepping left from language 0 wraps to 8; the label text, font and size follow (size 8
		// becomes 13).
		Click("LanguageLeft");
		Assert.Equal(8, Options.GetLanguage());
		Assert.Equal("Chinese", vars.GetVariable("LanguageText").TextValue);
		Assert.Same(chinese, text.font);
		Assert.Equal(13, text.fontSize);

		// Moving right from 8 wraps back to 0, restoring the original font and size.
		root.GetComponentInChildren<LanguageSelection>().OnMove(new AxisEventData(EventSystem.current) { moveDir = MoveDirection.Right });
		Assert.Equal(0, Options.GetLanguage());
		Assert.Same(regular, text.font);
		Assert.Equal(8, text.fontSize);
	}

	[Fact]
	public void ResolutionAppliesAndDefaultsResetEverySetting()
	{
		GameObject root = OptionsWindow();
		TestGame.Child(root, "Resolution", typeof(Text)).AddComponent<ResolutionSelection>().Text = root.transform.Find("Resolution").GetComponent<Text>();
		TestGame.Child(root, "Volumes").AddComponent<ResetVolumes>();
		TestGame.Child(root, "Speech").AddComponent<SetNoSpeechTimeout>();
		TestGame.Child(root.transform.parent.gameObject, "Defaults").AddComponent<SetDefaults>().WindowRoot = root;
		root.SetActive(true);
		TestGame.Frames(1);
		Click("LanguageRight");
		Click("NoSpeechTimeout");
		foreach (string slider in Sliders)
			((MenuSlider)options.GetElementWithName(slider)).ChangeValue(.1f);
		// Pressing NoSpeechTimeout turns on global variable 11 and makes speech display forever.
		Assert.True(GlobalVariables.GetBooleanValue(11));
		Assert.True(KickStarter.speechManager.displayForever);

		Click("ResolutionLeft");
		// One step left shows 1280 x 720, and the apply button appears until the choice is
		// applied.
		Assert.Equal("1280 x 720", root.transform.Find("Resolution").GetComponent<Text>().text);
		Assert.True(options.GetElementWithName("ResolutionApply").IsVisible);
		Click("ResolutionApply");
		Assert.Equal(1280, Screen.width);
		Assert.False(options.GetElementWithName("ResolutionApply").IsVisible);

		// The speech object is turned off before Defaults, yet Defaults still resets its setting.
		root.transform.Find("Speech").gameObject.SetActive(false);
		Click("Defaults");
		Assert.Equal(0, Options.GetLanguage());
		Assert.False(GlobalVariables.GetBooleanValue(11));
		Assert.False(KickStarter.speechManager.displayForever);
		// Defaults resets language, speech timeout, all four sliders, the resolution (1920 wide)
		// and fullscreen.
		Assert.Equal(new[] { 1f, 1f, .6f, .9f }, System.Array.ConvertAll(Sliders, slider => ((MenuSlider)options.GetElementWithName(slider)).amount));
		Assert.Equal(1920, Screen.width);
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void FramedToggleFlipsStretchAndTogglesFollowTheirVariables()
	{
		TestGame.Start();
		// Set before the first frame, so start-up code reads it.
		GlobalVariables.SetBooleanValue(11, true);
		GameObject cam = new GameObject("Camera", typeof(Camera), typeof(PixelPerfectCamera), typeof(OnToggleFramed), typeof(RuntimeManagerAdjustments));
		cam.tag = "MainCamera";
		Toggle toggle = new GameObject("Hints", typeof(Toggle)).GetComponent<Toggle>();
		// This toggle follows global variable 12.
		toggle.gameObject.AddComponent<SyncToggleWithVariable>().VariableId = 12;
		TestGame.Frames(1);
		Assert.True(KickStarter.speechManager.displayForever);

		Menu menu = PlayerMenus.GetMenuWithName("Options");
		// Clicking FramedToggle switches the pixel-perfect camera to stretch fill.
		menu.GetElementWithName("FramedToggle").ProcessClick(menu, 0, MouseState.SingleClick);
		Assert.True(cam.GetComponent<PixelPerfectCamera>().stretchFill);

		GlobalVariables.SetBooleanValue(12, true);
		TestGame.Frames(1);
		Assert.True(toggle.isOn);
	}

	[Fact]
	public void NetworkSettingMovesPressTheDesktopButtons()
	{
		TestGame.Start();
		Menu desktop = PlayerMenus.GetMenuWithName("ComputerDesktop");
		GameObject canvas = new GameObject("DesktopUI", typeof(Canvas));
		foreach (string name in new[] { "NetLeft", "NetRight", "NetRoot" })
		{
			MenuButton button = ScriptableObject.CreateInstance<MenuButton>();
			button.title = name;
			button.buttonClickType = AC_ButtonClickType.RunActionList;
			// NetLeft runs flag 6's list and the other two run flag 7's, so the flags show which
			// button was pressed.
			button.actionList = TestGame.FlagList((ePuzzleFlag)(name == "NetLeft" ? 6 : 7));
			desktop.elements.Add(button);
			TestGame.Child(canvas, name, typeof(Button));
		}
		TestGame.Child(canvas, "InfoModal", typeof(Image));
		desktop.LoadUnityUI(canvas.GetComponent<Canvas>());
		desktop.TurnOn(false);
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject control = TestGame.Child(canvas, "Network");
		control.SetActive(false);
		NetworkSettingSelection network = control.AddComponent<NetworkSettingSelection>();
		network.LeftButtonName = "NetLeft";
		network.RightButtonName = "NetRight";
		network.RootName = "NetRoot";
		control.SetActive(true);
		// The network control is the selected object when the move arrives.
		EventSystem.current.SetSelectedGameObject(control);
		TestGame.Frames(1);

		// A left move presses the left button's list only.
		network.OnMove(new AxisEventData(EventSystem.current) { moveDir = MoveDirection.Left });
		TestGame.Frames(3);
		Assert.True(PuzzleFlags.IsSolved(6));
		Assert.False(PuzzleFlags.IsSolved(7));
	}

	[Fact]
	public void AnimationSoundsPlayAtTheirListedVolumeScaledByTheCharacter()
	{
		TestGame.Start();
		GameObject kathy = new GameObject("Kathy");
		Sound music = TestGame.Child(kathy, "Music").AddComponent<Sound>();
		music.soundType = SoundType.Music;
		Sound sfx = TestGame.Child(kathy, "Sfx").AddComponent<Sound>();
		GameObject model = TestGame.Child(kathy, "Model", typeof(AnimEvents));

		// A listed clip plays on the effects source at its listed volume of 0.45 and leaves the
		// music source alone.
		model.SendMessage("PlaySound", AudioClip.Create("aSplash", 1, 1, 44100, false));
		Assert.Equal(.45f, sfx.audioSource.volume, 3);
		Assert.Equal(1f, music.relativeVolume);
		kathy.transform.localScale = new Vector3(.5f, 1f, 1f);
		// With the character's x scale at 0.5, the unlisted clip plays at volume 0.5.
		model.SendMessage("PlaySoundScaled", AudioClip.Create("aUnlisted", 1, 1, 44100, false));
		Assert.Equal(.5f, sfx.audioSource.volume, 3);
	}
}
