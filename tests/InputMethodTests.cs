using System.Collections.Generic;
using AC;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InputMethodTests
{
	[Fact]
	public void JoystickButtonSwitchesToControllerGlyphsAndAKeySwitchesBack()
	{
		TestGame.Start();
		TestGame.HighlightPool();
		ControllerButtonImages images = ScriptableObject.CreateInstance<ControllerButtonImages>();
		images.ControllerImages = new List<ButtonImages> { new ButtonImages { ControllerType = "Xbox", AButton = TestGame.Sprite("XboxA") } };
		GameObject button = new GameObject("Button", typeof(Button));
		GameObject glyph = new GameObject("Glyph", typeof(Image));
		glyph.transform.SetParent(button.transform);
		ControllerButtonIcon icon = glyph.AddComponent<ControllerButtonIcon>();
		icon.ButtonImages = images;
		TestGame.Frames(2);
		Assert.False(glyph.GetComponent<Image>().enabled);

		Rewired.Player player = ReInput.players.GetPlayer(0);
		player.SetButton("Action", true, ControllerType.Joystick);
		TestGame.Frames(2);

		Assert.Equal(InputMethod.KeyboardOrController, KickStarter.settingsManager.inputMethod);
		Assert.Equal(MovementMethod.Direct, KickStarter.settingsManager.movementMethod);
		Assert.True(glyph.GetComponent<Image>().enabled);
		Assert.Equal("XboxA", glyph.GetComponent<Image>().sprite.name);

		player.SetButton("Action", false, ControllerType.Joystick);
		player.SetButton("Inventory", true, ControllerType.Keyboard);
		TestGame.Frames(2);

		Assert.Equal(InputMethod.MouseAndKeyboard, KickStarter.settingsManager.inputMethod);
		Assert.Equal(HotspotDetection.MouseOver, KickStarter.settingsManager.hotspotDetection);
		Assert.False(glyph.GetComponent<Image>().enabled);
	}
}

public class InputMethodRulesTests
{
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
		player.SetAxis("Horizontal", 0.5f, ControllerType.Joystick);
		TestGame.Frames(20);
		Assert.Equal(InputMethod.MouseAndKeyboard, KickStarter.settingsManager.inputMethod);
		TestGame.Frames(20);
		Assert.Equal(InputMethod.KeyboardOrController, KickStarter.settingsManager.inputMethod);
		Assert.Equal(1, Output(ScriptableObject.CreateInstance<ActionInputMethodCheck>()));
		Assert.Equal(0, Output(ScriptableObject.CreateInstance<ActionCheckControllerType>()));
		((Joystick)player.controllers.GetLastActiveController()).hardwareTypeGuid = new System.Guid("c3ad3cad-c7cf-4ca8-8c2e-e3df8d9960bb");
		Assert.Equal(1, Output(ScriptableObject.CreateInstance<ActionCheckControllerType>()));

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
