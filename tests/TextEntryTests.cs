/*
 * Tests the text entry widgets: typed text copied into a global variable, a virtual keyboard menu
 * opened from a field by controller, keys that repeat while held, a blinking caret, focus and
 * navigation between fields, and typing sounds. Input is fed through Rewired player buttons and
 * axes and through the test Input's inputString and key sets. TestGame.Frames steps updates
 * between setting input and reading results. KeyboardAndField builds the menu's canvas with an
 * English and a German keyboard and leaves a filled field selected, which both keyboard tests
 * start from.
 */
using AC;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TextEntryTests
{
	[Fact]
	public void TypedTextGoesIntoTheGlobalVariable()
	{
		TestGame.Start();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject field = new GameObject("Name");
		// The field stays inactive while its components are added, so InputToVariable starts only
		// after its GlobalVariableId of 8 is set.
		field.SetActive(false);
		field.AddComponent<CustomInputField>();
		field.AddComponent<InputToVariable>().GlobalVariableId = 8;
		field.SetActive(true);
		TestGame.Frames(1);

		EventSystem.current.SetSelectedGameObject(field);
		TestGame.Frames(1);
		// The text arrives one frame after the field is selected, so it reaches a field that
		// already has focus.
		Input.inputString = "Kathy";
		TestGame.Frames(1);

		Assert.Equal("Kathy", GlobalVariables.GetStringValue(8));
	}

	static HeathenEngineering.UIX.Keyboard Keyboard(GameObject switcher, string name)
	{
		// Each keyboard sits under the switcher with an output manager, a close button and a Q
		// key, which the tests expect to be selected when that keyboard opens.
		HeathenEngineering.UIX.Keyboard keyboard = TestGame.Child(switcher, name).AddComponent<HeathenEngineering.UIX.Keyboard>();
		keyboard.gameObject.AddComponent<HeathenEngineering.UIX.KeyboardOutputManager>();
		keyboard.CloseButton = TestGame.Child(keyboard.gameObject, "Close").AddComponent<Button>();
		keyboard.FocusKey = TestGame.Child(keyboard.gameObject, "Q", typeof(Button));
		return keyboard;
	}

	// The "VirtualKeyboard" menu's canvas with an English and a German keyboard, and a selected name field.
	static CustomInputField KeyboardAndField(out VirtualKeyboardSwitcher switcher)
	{
		TestGame.HighlightPool();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject canvas = new GameObject("VirtualKeyboard", typeof(Canvas));
		GameObject switcherObject = TestGame.Child(canvas, "Keyboards");
		switcher = switcherObject.AddComponent<VirtualKeyboardSwitcher>();
		switcher.KeyboardExit = canvas.AddComponent<VirtualKeyboardExit>();
		switcher.Keyboards = new LanguageKeyboards { english = Keyboard(switcherObject, "English"), german = Keyboard(switcherObject, "German") };
		// LoadUnityUI links the VirtualKeyboard menu to this canvas; the tests then follow the
		// keyboard through that menu's IsOn and IsOff.
		PlayerMenus.GetMenuWithName("VirtualKeyboard").LoadUnityUI(canvas.GetComponent<Canvas>());
		CustomInputField field = new GameObject("Name").AddComponent<CustomInputField>();
		field.text = "Ann";
		TestGame.Frames(1);
		EventSystem.current.SetSelectedGameObject(field.gameObject);
		return field;
	}

	static void Press(string action, ControllerType from = ControllerType.Joystick)
	{
		// Holding the button for two frames and releasing it for two gives both the press and the
		// release at least one update to be read in.
		ReInput.players.GetPlayer(0).SetButton(action, true, from);
		TestGame.Frames(2);
		ReInput.players.GetPlayer(0).SetButton(action, false, from);
		TestGame.Frames(2);
	}

	[Fact]
	public void ControllerPressOpensTheLanguagesKeyboardOnTheFieldAndCancelClosesIt()
	{
		TestGame.Start();
		CustomInputField field = KeyboardAndField(out VirtualKeyboardSwitcher switcher);
		Press("InteractionA");
		Press("InteractionA");

		Menu menu = PlayerMenus.GetMenuWithName("VirtualKeyboard");
		Assert.True(menu.IsOn());
		Assert.True(field.IsShowingVirtualKeyboard);
		Assert.True(switcher.Keyboards.english.gameObject.activeSelf);
		Assert.False(switcher.Keyboards.german.gameObject.activeSelf);
		Assert.Same(switcher.Keyboards.english.FocusKey, EventSystem.current.currentSelectedGameObject);
		Assert.Same(field, switcher.Keyboards.english.GetComponent<HeathenEngineering.UIX.KeyboardOutputManager>().inputTarget);
		// Position 3 is the end of "Ann", so opening the keyboard puts the caret after the
		// existing text.
		Assert.Equal(3, field.caretPosition);

		Press("UICancel");
		Assert.True(menu.IsOff());
		Assert.False(field.IsShowingVirtualKeyboard);
	}

	[Fact]
	public void KeyboardFollowsTheLanguageAndClosesOnItsButtonOnPauseAndOnMouseInput()
	{
		TestGame.Start();
		CustomInputField field = KeyboardAndField(out VirtualKeyboardSwitcher switcher);
		Menu menu = PlayerMenus.GetMenuWithName("VirtualKeyboard");
		Press("InteractionA");
		Press("InteractionA");
		// Changing the language while the keyboard is open swaps the active keyboard at once, with
		// no frame stepped: language 1 gives the German one.
		Options.SetLanguage(1);
		Assert.True(switcher.Keyboards.german.gameObject.activeSelf);
		Assert.False(switcher.Keyboards.english.gameObject.activeSelf);
		switcher.Keyboards.german.CloseButton.onClick.Invoke();
		TestGame.Frames(1);
		Assert.True(menu.IsOff());

		// Language 3 opens the English keyboard.
		Options.SetLanguage(3);
		EventSystem.current.SetSelectedGameObject(field.gameObject);
		Press("InteractionA");
		Assert.True(switcher.Keyboards.english.gameObject.activeSelf);
		// Setting the game state to Paused closes the menu at once, with no frame stepped.
		KickStarter.stateHandler.gameState = GameState.Paused;
		Assert.True(menu.IsOff());

		KickStarter.stateHandler.gameState = GameState.Normal;
		EventSystem.current.SetSelectedGameObject(field.gameObject);
		Press("InteractionA");
		Assert.True(menu.IsOn());
		// Inventory pressed on the keyboard controller rather than the joystick closes the menu
		// and ends the field's keyboard mode.
		Press("Inventory", ControllerType.Keyboard);
		Assert.True(menu.IsOff());
		Assert.False(field.IsShowingVirtualKeyboard);
	}

	[Fact]
	public void KeyRepeatsWhileItsShortcutOrSubmitIsHeld()
	{
		TestGame.Start();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		Button key = new GameObject("Erase").AddComponent<Button>();
		key.gameObject.AddComponent<VirtualKeyboardInput>().ShortcutInputName = "KeyboardErase";
		int presses = 0;
		key.onClick.AddListener(() => presses++);
		Rewired.Player player = ReInput.players.GetPlayer(0);
		player.SetButton("KeyboardErase", true);
		// Holding the shortcut clicks once within the first 30 frames; the next 30 frames add six
		// repeats, for seven in all.
		TestGame.Frames(30);
		Assert.Equal(1, presses);
		TestGame.Frames(30);
		Assert.Equal(7, presses);
		player.SetButton("KeyboardErase", false);
		TestGame.Frames(1);

		presses = 0;
		EventSystem.current.SetSelectedGameObject(key.gameObject);
		// Held submit on the selected key gives no click in the first 30 frames and then the same
		// six in the next 30, so it lacks the shortcut's first click.
		player.SetButton("UISubmit", true);
		TestGame.Frames(30);
		Assert.Equal(0, presses);
		TestGame.Frames(30);
		Assert.Equal(6, presses);
	}

	[Fact]
	public void CaretShowsAtTheTextEndAndBlinksOnlyWhileTheFieldIsSelected()
	{
		TestGame.Start();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject field = new GameObject("Name");
		Text text = TestGame.Child(field, "Text", typeof(RectTransform)).AddComponent<Text>();
		field.AddComponent<CustomInputField>().textComponent = text;
		CustomCaret caret = field.AddComponent<CustomCaret>();
		caret.Caret = TestGame.Child(field, "Caret", typeof(RectTransform));
		// OffsetX is added to the text's preferred width, so once "Ann" is typed the caret x is
		// that width plus 2 and therefore more than 2.
		caret.OffsetX = 2f;
		TestGame.Frames(2);
		Assert.False(caret.Caret.activeSelf);

		EventSystem.current.SetSelectedGameObject(field);
		TestGame.Frames(1);
		Input.inputString = "Ann";
		TestGame.Frames(2);
		Assert.True(caret.Caret.activeSelf);
		float x = ((RectTransform)caret.Caret.transform).anchoredPosition.x;
		Assert.True(x > 2f);
		Assert.Equal(text.preferredWidth + 2f, x);
		// The caret is expected to be hidden 36 frames on and shown again 36 frames after that.
		TestGame.Frames(36);
		Assert.False(caret.Caret.activeSelf);
		TestGame.Frames(36);
		Assert.True(caret.Caret.activeSelf);
		// Clearing the selection hides the caret within one frame.
		EventSystem.current.SetSelectedGameObject(null);
		TestGame.Frames(1);
		Assert.False(caret.Caret.activeSelf);
	}

	[Fact]
	public void FieldIsFocusedForMouseOnlyAndNavigatesByAxisTabAndSubmit()
	{
		TestGame.Start();
		TestGame.HighlightPool();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		CustomInputField first = new GameObject("First").AddComponent<CustomInputField>();
		CustomInputField second = new GameObject("Second").AddComponent<CustomInputField>();
		Button submit = new GameObject("Submit").AddComponent<Button>();
		int submits = 0;
		submit.onClick.AddListener(() => submits++);
		InputFieldNavigation navigation = first.gameObject.AddComponent<InputFieldNavigation>();
		navigation.NextTabSelection = second;
		navigation.SubmitButton = submit;
		first.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnDown = second };
		second.gameObject.AddComponent<InputFieldNavigation>().PreviousTabSelection = first;
		second.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnUp = first };
		GameObject focus = new GameObject("Focus");
		// FocusInput is added inactive so its Input is set before it starts; the asserts expect it
		// to select first after more than 29 frames but within 31.
		focus.SetActive(false);
		focus.AddComponent<FocusInput>().Input = first;
		focus.SetActive(true);
		TestGame.Frames(29);
		Assert.Null(EventSystem.current.currentSelectedGameObject);
		TestGame.Frames(2);
		Assert.Same(first.gameObject, EventSystem.current.currentSelectedGameObject);
		Assert.True(first.isFocused);

		TestGame.Frames(1);
		Rewired.Player player = ReInput.players.GetPlayer(0);
		// Holding the axis does not move the selection; letting it return to 0 moves down to
		// second, and the same with 1 moves back up to first.
		player.SetAxis("UIVertical", -1f);
		TestGame.Frames(2);
		Assert.Same(first.gameObject, EventSystem.current.currentSelectedGameObject);
		player.SetAxis("UIVertical", 0f);
		TestGame.Frames(2);
		Assert.Same(second.gameObject, EventSystem.current.currentSelectedGameObject);
		player.SetAxis("UIVertical", 1f);
		TestGame.Frames(2);
		player.SetAxis("UIVertical", 0f);
		TestGame.Frames(2);
		Assert.Same(first.gameObject, EventSystem.current.currentSelectedGameObject);
		EventSystem.current.SetSelectedGameObject(second.gameObject);
		TestGame.Frames(1);
		// Tab pressed with Shift held goes back through PreviousTabSelection, from second to
		// first.
		Input.pressedKeys.Add(KeyCode.Tab);
		Input.heldKeys.Add(KeyCode.LeftShift);
		TestGame.Frames(1);
		Input.pressedKeys.Clear();
		Input.heldKeys.Clear();
		Assert.Same(first.gameObject, EventSystem.current.currentSelectedGameObject);
		// Submit from the keyboard controller clicks the SubmitButton set on first's
		// InputFieldNavigation once.
		Press("UISubmit", ControllerType.Keyboard);
		Assert.Equal(1, submits);

		// The same submit from the joystick adds no click. After that joystick input, turning
		// FocusInput off and on with nothing selected leaves no selection even after 31 frames,
		// which is longer than it took to select first before.
		Press("UISubmit");
		Assert.Equal(1, submits);
		focus.SetActive(false);
		focus.SetActive(true);
		EventSystem.current.SetSelectedGameObject(null);
		TestGame.Frames(31);
		Assert.Null(EventSystem.current.currentSelectedGameObject);
	}

	[Fact]
	public void TypingPlaysAKeySoundAndHeldEraseOneEraseSound()
	{
		TestGame.Start();
		GameObject go = new GameObject("Name");
		InputField field = go.AddComponent<InputField>();
		InputSfx sfx = go.AddComponent<InputSfx>();
		sfx.Sound = new GameObject("Sound").AddComponent<Sound>();
		sfx.KeyboardSounds = ScriptableObject.CreateInstance<KeyboardInputSounds>();
		// The clips are named so the asserts can tell from the source's clip which sound played
		// last.
		sfx.KeyboardSounds.Erase = new AudioClip { name = "erase" };
		sfx.KeyboardSounds.Press = new[] { new AudioClip { name = "key" } };
		TestGame.Frames(1);
		AudioSource source = sfx.Sound.audioSource;

		field.text = "Ab";
		// Adding a character plays the key clip; removing one plays the erase clip.
		TestGame.Frames(1);
		Assert.Equal("key", source.clip.name);
		field.text = "A";
		TestGame.Frames(1);
		Assert.Equal("erase", source.clip.name);
		// With the clip cleared, a second deletion straight after the first is expected to leave
		// it null, so a run of deletions plays one erase sound.
		source.clip = null;
		field.text = "";
		TestGame.Frames(1);
		Assert.Null(source.clip);
		// After a KeyboardErase press and release, a character added while Escape is held plays no
		// key sound, and the next deletion plays the erase clip again.
		Press("KeyboardErase", ControllerType.Keyboard);
		field.text = "A";
		Input.heldKeys.Add(KeyCode.Escape);
		TestGame.Frames(1);
		Input.heldKeys.Clear();
		Assert.Null(source.clip);
		field.text = "";
		TestGame.Frames(1);
		Assert.Equal("erase", source.clip.name);
	}
}
