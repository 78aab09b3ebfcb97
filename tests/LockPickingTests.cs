/*
 * Sets up the LockPicking menu with five buttons, each holding a tumbler, and drives it by
 * clicking the buttons in combo order. OpenLock builds the canvas inactive, loads and turns on the
 * menu, and reads the private lockPickCombo field by reflection so tests know which button belongs
 * to each place. The static tumblers list keeps each button's tumbler for position checks. Success
 * is read from global boolean 5 and from the menu turning off.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LockPickingTests
{
	/// <summary>
	/// Static and filled anew by each OpenLock call, so a test only reads tumblers from its own
	/// lock.
	/// </summary>
	static List<RectTransform> tumblers;

	// The LockPicking menu's canvas: a tumbler under each button, the pick, and the game's component.
	static int[] OpenLock()
	{
		GameObject canvas = new GameObject("LockPicking", typeof(RectTransform));
		canvas.SetActive(false);
		tumblers = new List<RectTransform>();
		for (int i = 1; i <= 5; i++)
		{
			GameObject button = new GameObject("Button" + i, typeof(RectTransform), typeof(Button));
			button.transform.SetParent(canvas.transform);
			button.transform.localPosition = new Vector3(i * 20, 0, 0);
			GameObject tumbler = new GameObject("Tumbler", typeof(RectTransform));
			tumbler.transform.SetParent(button.transform);
			tumblers.Add((RectTransform)tumbler.transform);
		}
		GameObject pick = new GameObject("Pick", typeof(RectTransform));
		pick.transform.SetParent(canvas.transform);
		canvas.AddComponent<Sound>();
		LockPicking lockPicking = canvas.AddComponent<LockPicking>();
		lockPicking.buttonList = tumblers;
		lockPicking.lockPick = (RectTransform)pick.transform;
		// The tests check a locked tumbler at height 10 after each press's 60-frame wait.
		lockPicking.lockPickSpeedX = lockPicking.lockPickSpeedY = lockPicking.tumblerSpeed = 300f;
		lockPicking.maxHeight = lockPicking.buttonMaxHeight = 10f;
		Menu menu = PlayerMenus.GetMenuWithName("LockPicking");
		menu.LoadUnityUI(canvas.AddComponent<Canvas>());
		menu.TurnOn(false);
		TestGame.Frames(1);
		// The entry at each button index is that button's place in the order. One frame has run,
		// so the array is filled.
		return (int[])typeof(LockPicking).GetField("lockPickCombo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lockPicking);
	}

	// Presses the tumbler that comes at this place of the combo.
	static void Press(int[] combo, int place)
	{
		Menu menu = PlayerMenus.GetMenuWithName("LockPicking");
		// IndexOf finds the button whose entry is this place, and buttons are named from 1, hence
		// +1. For example, with combo {2, 0, ...}, place 0 is at index 1, which is Button2.
		menu.GetElementWithName("Button" + (Array.IndexOf(combo, place) + 1)).ProcessClick(menu, 0, MouseState.SingleClick);
		TestGame.Frames(60);
	}

	[Fact]
	public void PressingTheTumblersInOrderPicksTheLock()
	{
		TestGame.Start();
		int[] combo = OpenLock();

		for (int place = 0; place < 5; place++) Press(combo, place);

		Assert.True(GlobalVariables.GetBooleanValue(5));
		Assert.True(PlayerMenus.GetMenuWithName("LockPicking").IsOff());
	}

	[Fact]
	public void AWrongPressDropsTheLockedTumblers()
	{
		TestGame.Start();
		int[] combo = OpenLock();

		// Pressing place 1 first is wrong and leaves its tumbler at 0. Place 0 then locks at 10,
		// and a wrong place 2 drops it back to 0.
		Press(combo, 1);
		Assert.Equal(0f, tumblers[Array.IndexOf(combo, 1)].localPosition.y);
		Press(combo, 0);
		Assert.Equal(10f, tumblers[Array.IndexOf(combo, 0)].localPosition.y);
		Press(combo, 2);
		Assert.Equal(0f, tumblers[Array.IndexOf(combo, 0)].localPosition.y);

		// After the drop the order starts over: four correct presses leave variable 5 false, and
		// the fifth sets it.
		for (int place = 0; place < 4; place++) Press(combo, place);
		Assert.False(GlobalVariables.GetBooleanValue(5));
		Press(combo, 4);
		Assert.True(GlobalVariables.GetBooleanValue(5));
	}

	[Fact]
	public void TheLockKeepsItsSavePreventedFlagThroughASave()
	{
		TestGame.Start().GetComponent<Notebook>().enabled = false;
		RememberLockPicking remember = new GameObject("LockPicking").AddComponent<RememberLockPicking>();
		remember.constantID = 7;
		remember.SavePrevented = true;
		// Saved with the flag true, cleared, then loaded: the flag comes back from the save for
		// the object with constantID 7.
		SaveSystem.SaveNewGame(true, "L", null);

		remember.SavePrevented = false;
		SaveSystem.LoadGame(0);
		Assert.True(remember.SavePrevented);
	}
}
