/*
 * Drives player 0 through Rewired with simulated joystick, keyboard and axis input, and checks
 * that the settings manager's input method follows the device last used, together with the
 * movement and hotspot detection settings that go with it. Each test starts the game and the
 * highlight pool first. It then builds UI objects whose components react to the switch: button
 * glyphs, input-specific menu elements, cursor images, indentation, a controller-only menu,
 * gamepad-activated buttons and a page flipper. Presses are set and then frames are advanced with
 * TestGame.Frames before asserting, so each check reads the state after the update loop has run.
 */
using System.Collections.Generic;
using AC;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InputMethodTests
{
	/// <summary>
	/// Under the starting mouse-and-keyboard method the glyph image is disabled. One joystick press
	/// switches to controller, which enables the image with the first controller entry's A sprite.
	/// A keyboard press then switches back and hides it.
	/// </summary>
	[Fact]
	public void JoystickButtonSwitchesToControllerGlyphsAndAKeySwitchesBack()
	{
		TestGame.Start();
		TestGame.HighlightPool();
		ControllerButtonImages images = ScriptableObject.CreateInstance<ControllerButtonImages>();
		// A single controller entry whose AButton sprite has a known name, so the assertion below
		// can identify it by name.
		images.ControllerImages = new List<ButtonImages> { new ButtonImages { ControllerType = "Xbox", AButton = TestGame.Sprite("XboxA") } };
		GameObject button = new GameObject("Button", typeof(Button));
		GameObject glyph = new GameObject("Glyph", typeof(Image));
		glyph.transform.SetParent(button.transform);
		ControllerButtonIcon icon = glyph.AddComponent<ControllerButtonIcon>();
		icon.ButtonImages = images;
		// Two frames with no input give the disabled image as the baseline before any press.
		TestGame.Frames(2);
		Assert.False(glyph.GetComponent<Image>().enabled);

		Rewired.Player player = ReInput.players.GetPlayer(0);
		player.SetButton("Action", true, ControllerType.Joystick);
		TestGame.Frames(2);

		// One held joystick button is enough to switch within two frames, unlike the stick in the
		// next test. Controller input also puts movement into Direct.
		Assert.Equal(InputMethod.KeyboardOrController, KickStarter.settingsManager.inputMethod);
		Assert.Equal(MovementMethod.Direct, KickStarter.settingsManager.movementMethod);
		Assert.True(glyph.GetComponent<Image>().enabled);
		Assert.Equal("XboxA", glyph.GetComponent<Image>().sprite.name);

		// The joystick button is released first so that only the keyboard press is live during the
		// next frames.
		player.SetButton("Action", false, ControllerType.Joystick);
		player.SetButton("Inventory", true, ControllerType.Keyboard);
		TestGame.Frames(2);

		Assert.Equal(InputMethod.MouseAndKeyboard, KickStarter.settingsManager.inputMethod);
		// Switching back to mouse and keyboard also sets hotspot detection to MouseOver.
		Assert.Equal(HotspotDetection.MouseOver, KickStarter.settingsManager.hotspotDetection);
		Assert.False(glyph.GetComponent<Image>().enabled);
	}
}

public class InputMethodRulesTests
{
	/// <summary>
	/// Gives the check three Skip endings whose skipAction equals their index, 0 to 2, then runs
	/// End, so the returned skipAction names the output the check chose. For example, a check that
	/// picks its second output returns 1.
	/// </summary>
	static int Output(ActionCheckMultiple check)
	{
		for (int i = 0; i < 3; i++) check.endings.Add(new ActionEnd { resultAction = ResultAction.Skip, skipAction = i });
		return check.End(new List<AC.Action> { check }).skipAction;
	}

	[Fact]
	public void SticksNeedHalfASecondF12IsIgnoredAndChecksBranchByTypeAndMethod()
	{
		TestGame.Start();
		TestGame.HighlightPool();
		Rewired.Player player = ReInput.players.GetPlayer(0);
		// The stick is held at half deflection. After 20 frames the method is unchanged and after
		// 40 it has switched, so the stick must stay moved for a stretch between the two.
		player.SetAxis("Horizontal", 0.5f, ControllerType.Joystick);
		TestGame.Frames(20);
		Assert.Equal(InputMethod.MouseAndKeyboard, KickStarter.settingsManager.inputMethod);
		TestGame.Frames(20);
		Assert.Equal(InputMethod.KeyboardOrController, KickStarter.settingsManager.inputMethod);
		// ActionInputMethodCheck takes output 1 under controller input and output 0 under mouse
		// and keyboard, as the end of this test shows.
		Assert.Equal(1, Output(ScriptableObject.CreateInstance<ActionInputMethodCheck>()));
		// With the joystick's default hardware guid the controller-type check takes output 0. Once
		// the guid below is set, it takes output 1.
		Assert.Equal(0, Output(ScriptableObject.CreateInstance<ActionCheckControllerType>()));
		((Joystick)player.controllers.GetLastActiveController()).hardwareTypeGuid = new System.Guid("c3ad3cad-c7cf-4ca8-8c2e-e3df8d9960bb");
		Assert.Equal(1, Output(ScriptableObject.CreateInstance<ActionCheckControllerType>()));

		// While F12 is in Input.heldKeys, a keyboard press leaves the method on controller. The
		// switch to mouse and keyboard happens on the frame after F12 is removed, with Inventory
		// still held.
		Input.heldKeys.Add(KeyCode.F12);
		player.SetButton("Inventory", true, ControllerType.Keyboard);
		TestGame.Frames(2);
		Assert.Equal(InputMethod.KeyboardOrController, KickStarter.settingsManager.inputMethod);
		Input.heldKeys.Remove(KeyCode.F12);
		TestGame.Frames(1);
		Assert.Equal(InputMethod.MouseAndKeyboard, KickStarter.settingsManager.inputMethod);
		Assert.Equal(0, Output(ScriptableObject.CreateInstance<ActionInputMethodCheck>()));
	}
}

public class InputMethodElementsTests
{
	[Fact]
	public void ControllerInputShowsControllerElementsAndRunsGamepadButtons()
	{
		TestGame.Start();
		TestGame.HighlightPool();
		GameObject ui = new GameObject("UI", typeof(RectTransform));
		// The object stays inactive while its components are added and configured, so their setup
		// runs only at SetActive(true), once every field is set.
		ui.SetActive(false);
		// Ties the Pause menu's ResumeButton element to the input method: it is visible under
		// mouse and keyboard and hidden under controller.
		InputSpecificElement mouseOnly = ui.AddComponent<InputSpecificElement>();
		mouseOnly.MenuName = "Pause";
		mouseOnly.ButtonName = "ResumeButton";
		Image cursor = ui.AddComponent<Image>();
		ui.AddComponent<CursorInputImageOnly>();
		((RectTransform)ui.transform).anchoredPosition = new Vector2(5f, 0f);
		ui.AddComponent<IndentTextOnController>().ControllerIndentation = 20;
		ControllerUIActivation activation = ui.AddComponent<ControllerUIActivation>();
		activation.MenuName = "ControllerAim";
		// Hotspots under HotspotsParent get layer 2 under controller input and layer 0 under mouse
		// input, while the ControllerAim menu turns on and off with them.
		activation.HotspotsParent = new GameObject("Hotspots").transform;
		Hotspot hotspot = TestGame.Hotspot("Door", 0f, 0f);
		hotspot.transform.SetParent(activation.HotspotsParent);
		Button map = ui.AddComponent<Button>();
		// Clicks the Button on this object when the Map action is pressed.
		ui.AddComponent<GamepadButtonActivation>().ButtonName = "Map";
		int mapClicks = 0;
		map.onClick.AddListener(() => mapClicks++);
		ui.SetActive(true);
		GameObject layouts = new GameObject("Layouts");
		// The layouts stay inactive until the guid is set, so ControlsLayout makes its choice on
		// being enabled.
		layouts.SetActive(false);
		ControlsLayout layout = layouts.AddComponent<ControlsLayout>();
		layout.X360Layout = TestGame.Child(layouts, "Xbox");
		layout.PS4Layout = TestGame.Child(layouts, "PS");
		layout.SwitchLayout = TestGame.Child(layouts, "Switch");
		// Baseline under mouse and keyboard before any controller press.
		TestGame.Frames(1);
		Assert.True(PlayerMenus.GetElementWithName("Pause", "ResumeButton").IsVisible);
		Assert.True(cursor.enabled);
		Assert.Equal(5f, ((RectTransform)ui.transform).anchoredPosition.x);
		Assert.False(PlayerMenus.GetMenuWithName("ControllerAim").IsEnabled());

		Rewired.Player player = ReInput.players.GetPlayer(0);
		player.SetButton("Action", true, ControllerType.Joystick);
		TestGame.Frames(2);
		player.SetButton("Action", false, ControllerType.Joystick);
		Assert.False(PlayerMenus.GetElementWithName("Pause", "ResumeButton").IsVisible);
		Assert.False(cursor.enabled);
		Assert.Equal(20f, ((RectTransform)ui.transform).anchoredPosition.x);
		Assert.True(PlayerMenus.GetMenuWithName("ControllerAim").IsEnabled());
		Assert.Equal(2, hotspot.gameObject.layer);
		((Joystick)player.controllers.GetLastActiveController()).hardwareTypeGuid = new System.Guid("c3ad3cad-c7cf-4ca8-8c2e-e3df8d9960bb");
		// No frame is advanced after enabling, so the layout for the new guid is shown and the
		// others hidden as part of enabling.
		layouts.SetActive(true);
		Assert.True(layout.PS4Layout.activeSelf);
		Assert.False(layout.X360Layout.activeSelf);

		// Map held for two frames in the normal state clicks once. After release and one frame, a
		// press while paused adds no click, so the count ends at 1.
		player.SetButton("Map", true, ControllerType.Joystick);
		TestGame.Frames(2);
		player.SetButton("Map", false, ControllerType.Joystick);
		TestGame.Frames(1);
		KickStarter.stateHandler.gameState = GameState.Paused;
		player.SetButton("Map", true, ControllerType.Joystick);
		TestGame.Frames(2);
		Assert.Equal(1, mapClicks);
		KickStarter.stateHandler.gameState = GameState.Normal;

		// A keyboard press undoes every controller effect checked above: cursor, indent, menu and
		// hotspot layer.
		player.SetButton("Inventory", true, ControllerType.Keyboard);
		TestGame.Frames(2);
		Assert.True(cursor.enabled);
		Assert.Equal(5f, ((RectTransform)ui.transform).anchoredPosition.x);
		Assert.False(PlayerMenus.GetMenuWithName("ControllerAim").IsEnabled());
		Assert.Equal(0, hotspot.gameObject.layer);
	}

	[Fact]
	public void BumperFlipsOnceWhileHeldSkipsAHiddenArrowAndCancelClosesTheMenu()
	{
		TestGame.Start();
		TestGame.HighlightPool();
		// The canvas is named after the BiblePages menu that loads it below.
		GameObject canvas = new GameObject("BiblePages", typeof(Canvas));
		GamepadPageFlip flip = TestGame.Child(canvas, "Flip").AddComponent<GamepadPageFlip>();
		flip.leftButtonName = "LeftArrow";
		flip.rightButtonName = "RightArrow";
		flip.useOnlyBumpers = true;
		canvas.AddComponent<MenuCloseControllerInput>();
		Menu menu = PlayerMenus.GetMenuWithName("BiblePages");
		menu.LoadUnityUI(canvas.GetComponent<Canvas>());
		menu.TurnOn(false);
		string clicked = null;
		// Each clicked element's title is appended with a trailing space, so the final string
		// records both which arrows were clicked and how often.
		EventManager.Delegate_OnMenuElementClick onClick = (m, element, slot, button) => clicked += element.title + " ";
		EventManager.OnMenuElementClick += onClick;
		Rewired.Player player = ReInput.players.GetPlayer(0);
		// The negative axis produces no LeftArrow click. Holding the positive axis for ten frames
		// clicks RightArrow only once.
		player.SetAxis("UIPageFlip", -1f, ControllerType.Joystick);
		TestGame.Frames(2);
		player.SetAxis("UIPageFlip", 0f, ControllerType.Joystick);
		TestGame.Frames(2);
		player.SetAxis("UIPageFlip", 1f, ControllerType.Joystick);
		TestGame.Frames(10);
		player.SetAxis("UIPageFlip", 0f, ControllerType.Joystick);
		// The handler is removed before asserting, so the static event no longer reaches this
		// lambda in later tests.
		EventManager.OnMenuElementClick -= onClick;
		Assert.Equal("RightArrow ", clicked);

		// UICancel from the joystick, with MenuCloseControllerInput on the canvas, turns the menu
		// off.
		player.SetButton("UICancel", true, ControllerType.Joystick);
		TestGame.Frames(2);
		Assert.True(menu.IsOff());
	}
}
