/*
 * Exercises location 4 through the location actions and their UI: setting its state and branching
 * on it, the notice that a popup shows, and map button labels under controller selection.
 * LocationHandler.Reset runs after start so location 4 begins locked. Each helper builds its
 * action list or button fresh.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LocationTests
{
	// Sets location 4's state, then branches on it: a sprite per output.
	static string SetAndCheck(ActionLocation.eLocState state)
	{
		// A fresh marker is made per call, so the sprite read back comes from this run only.
		SpriteRenderer marker = new GameObject("Marker").AddComponent<SpriteRenderer>();
		ActionLocation set = ScriptableObject.CreateInstance<ActionLocation>();
		set.iLocation = 4;
		set.NewState = state;
		ActionGetLocState get = ScriptableObject.CreateInstance<ActionGetLocState>();
		get.iLocation = 4;
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		list.actions = new List<AC.Action> { set, get };
		foreach (string name in new[] { "Enabled", "Disabled", "GreyedOut" })
		{
			// Each ending skips to the index its marker action is about to take: 2, 3 and 4 for
			// Enabled, Disabled and GreyedOut. Output order therefore matches the sprite names.
			get.endings.Add(new ActionEnd { resultAction = ResultAction.Skip, skipAction = list.actions.Count });
			ActionSetSprite mark = ScriptableObject.CreateInstance<ActionSetSprite>();
			mark.spriteRendererOb = marker.gameObject;
			mark.sprite = new Sprite { name = name };
			// Each marker action ends the list, so only one sprite is set.
			mark.endings.Add(new ActionEnd(true));
			list.actions.Add(mark);
		}
		list.Interact();
		TestGame.Frames(3);
		return marker.sprite.name;
	}

	[Fact]
	public void LocationStateIsSetAndBranchedOn()
	{
		TestGame.Start();
		LocationHandler.Reset();
		Assert.False(LocationHandler.lLocations[4].bUnlocked);

		Assert.Equal("Enabled", SetAndCheck(ActionLocation.eLocState.Enabled));
		Assert.True(LocationHandler.lLocations[4].bUnlocked);
		// GreyedOut keeps the location unlocked. Disabled clears both unlocked and greyed-out.
		Assert.Equal("GreyedOut", SetAndCheck(ActionLocation.eLocState.GreyedOut));
		Assert.True(LocationHandler.lLocations[4].bUnlocked);
		Assert.Equal("Disabled", SetAndCheck(ActionLocation.eLocState.Disabled));
		Assert.False(LocationHandler.lLocations[4].bUnlocked);
		Assert.False(LocationHandler.lLocations[4].bGreyedOut);
	}

	static ActionLocation Set(ActionLocation.eLocState state, bool popup)
	{
		ActionLocation set = ScriptableObject.CreateInstance<ActionLocation>();
		set.iLocation = 4;
		set.NewState = state;
		set.bPopup = popup;
		return set;
	}

	[Fact]
	public void OnlyANewlyEnabledLocationWithPopupShowsTheNotice()
	{
		TestGame.Start();
		LocationHandler.Reset();
		Canvas canvas = new GameObject("DisplayBottom").AddComponent<Canvas>();
		// The DisplayBottom canvas gets its DisplayTime and FadeTime variables and its text before
		// being loaded into the menu.
		TestGame.Vars(canvas.gameObject, "DisplayTime FadeTime");
		Text text = TestGame.Child(canvas.gameObject, "TextBottom", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		Menu menu = PlayerMenus.GetMenuWithName("DisplayBottom");
		menu.LoadUnityUI(canvas);

		// Greying out with a popup, then enabling without one, unlocks the location but leaves the
		// menu off.
		TestGame.Run(Set(ActionLocation.eLocState.GreyedOut, true), Set(ActionLocation.eLocState.Enabled, false));
		Assert.True(LocationHandler.lLocations[4].bUnlocked);
		Assert.False(menu.IsEnabled());
		// The later enable with a popup turns the menu on and shows the notice text.
		TestGame.Run(Set(ActionLocation.eLocState.Enabled, true));
		Assert.True(menu.IsEnabled());
		Assert.Equal("New location added", text.text);
	}

	// A map button of the "Locations" menu, named as its element, with its label under it.
	static LocationTextHighlight MapButton(string name)
	{
		LocationTextHighlight button = new GameObject(name).AddComponent<LocationTextHighlight>();
		// The label is a separate object, not a child of the button.
		button.Highlight = new GameObject("Highlight").transform;
		button.Highlight.gameObject.AddComponent<Text>();
		return button;
	}

	[Fact]
	public void SelectedLocationsShowTheirLabelsOnController()
	{
		TestGame.Start();
		KickStarter.settingsManager.inputMethod = InputMethod.KeyboardOrController;
		EventSystem events = new GameObject("EventSystem").AddComponent<EventSystem>();
		LocationTextHighlight church = MapButton("Church"), peak = MapButton("Parowan Peak");
		TestGame.Frames(1);
		// The church label is hidden first, so its reappearing shows that selection turned it on.
		church.Highlight.gameObject.SetActive(false);

		events.SetSelectedGameObject(church.gameObject);
		Assert.True(church.Highlight.gameObject.activeSelf);
		Assert.Equal("Church", church.Highlight.GetComponent<Text>().text);
		// Selecting another button hides the previous label and fills the new one with that
		// object's name.
		events.SetSelectedGameObject(peak.gameObject);
		Assert.False(church.Highlight.gameObject.activeSelf);
		Assert.Equal("Parowan Peak", peak.Highlight.GetComponent<Text>().text);
	}
}
