/*
 * Tests the bike picker menu. OpenPicker writes a profile with the rat bike achievement unlocked,
 * restarts the game and builds the picker object with three bike buttons, a marker, a sound and a
 * BikeVariation variable. It then stores the variables, the BikeSelection and the BikeChange menu
 * in fields the tests share. The tests click menu elements by name, step past the one-second
 * PlayTime, and check which elements show, where the bikes sit and which sprites they use.
 */
using System.Collections.Generic;
using System.IO;
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class BikeTests
{
	/// <summary>
	/// Filled by OpenPicker, which every test must call first.
	/// </summary>
	Variables vars;
	BikeSelection selection;
	Menu menu;

	static Sprite NewSprite() => Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);

	// The bike picker as its scene holds it: three bikes, the second unlocked by the rat achievement,
	// listed in the given order of their numbers (0, 1, 2 if none is given).
	void OpenPicker(params int[] order)
	{
		TestGame.Start();
		// Only the bit for RatBike is set in the first field and the second is 0. The restart
		// makes the game read this profile before the picker is built.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "profile.dat"), (1 << (int)eAchievement.RatBike) + "|0");
		TestGame.Restart();
		new GameObject("EventSystem", typeof(EventSystem));
		menu = PlayerMenus.GetMenuWithName("BikeChange");
		GameObject picker = new GameObject("BikeChange", typeof(RectTransform), typeof(Sound));
		// The picker stays inactive until all its fields and bikes are set, then is activated
		// once.
		picker.SetActive(false);
		vars = TestGame.Vars(picker, "BikeVariation");
		selection = picker.AddComponent<BikeSelection>();
		selection.compVariables = vars;
		selection.selectionSound = picker.GetComponent<Sound>();
		selection.marker = new GameObject("Marker", typeof(RectTransform)).GetComponent<RectTransform>();
		// One achievement per bike after the first. With only RatBike unlocked, bike 1 shows its
		// Unlocked sprite and bike 2 its Locked one.
		selection.bikeAchievements = new[] { eAchievement.RatBike, eAchievement.Outlaw };
		selection.PlayTime = 1f;
		selection.bikes = new List<RectTransform>();
		for (int n = 0; n < 3; n++)
		{
			// Bikes are created in the order given but named by number, so the sorting test can
			// check that opening restores numeric order.
			int i = order.Length > 0 ? order[n] : n;
			GameObject bike = new GameObject("BikeVariation " + i, typeof(RectTransform), typeof(Image), typeof(Button), typeof(BikeAssets));
			bike.transform.SetParent(picker.transform, false);
			((RectTransform)bike.transform).sizeDelta = new Vector2(40, 20);
			BikeAssets assets = bike.GetComponent<BikeAssets>();
			assets.Unlocked = NewSprite();
			assets.Locked = NewSprite();
			assets.Selected = NewSprite();
			selection.bikes.Add((RectTransform)bike.transform);
		}
		picker.SetActive(true);
		TestGame.Frames(1);
	}

	void Click(string element) => menu.GetElementWithName(element).ProcessClick(menu, 0, MouseState.SingleClick);

	bool Shown(string element) => menu.GetElementWithName(element).IsVisible;

	[Fact]
	public void UnlockedBikeIsChosenFromTheOpenedPicker()
	{
		OpenPicker();
		Assert.True(Shown("ChangeBike"));
		Assert.False(Shown("Variation 0") || Shown("CollapseArrow"));

		Click("ChangeBike");
		// Seventy frames run past the one-second PlayTime, so the open movement has finished.
		TestGame.Frames(70);
		Assert.True(Shown("Variation 0") && Shown("Variation 1") && Shown("CollapseArrow"));
		Assert.False(Shown("Variation 2") || Shown("ChangeBike"));
		Assert.Equal(88f, selection.bikes[2].anchoredPosition.x);
		Assert.Equal(selection.bikes[1].GetComponent<BikeAssets>().Unlocked, selection.bikes[1].GetComponent<Image>().sprite);
		Assert.Equal(selection.bikes[2].GetComponent<BikeAssets>().Locked, selection.bikes[2].GetComponent<Image>().sprite);

		Click("Variation 1");
		Assert.Equal(1, vars.GetVariable("BikeVariation").IntegerValue);
		Assert.Equal(selection.bikes[1], selection.marker.parent);

		Click("CollapseArrow");
		TestGame.Frames(70);
		Assert.True(Shown("ChangeBike"));
		Assert.False(Shown("Variation 1"));
		Assert.Equal(0f, selection.bikes[2].anchoredPosition.x);
		// After collapsing, the bike buttons stop taking clicks.
		Assert.False(menu.GetElementWithName("Variation 0").isClickable);
	}

	[Fact]
	public void OpeningThePickerPutsEachBikeInItsNumberedPlace()
	{
		OpenPicker(2, 1, 0);
		Click("ChangeBike");
		TestGame.Frames(70);
		// Opening sorts the bikes by number, even though they were created as 2, 1, 0.
		Assert.Equal(new[] { "BikeVariation 0", "BikeVariation 1", "BikeVariation 2" }, selection.bikes.ConvertAll(b => b.name));
		Assert.Equal(88f, selection.bikes[2].anchoredPosition.x);
		Assert.Equal(selection.bikes[2].GetComponent<BikeAssets>().Locked, selection.bikes[2].GetComponent<Image>().sprite);
		// The locked bike is shown at 0.75 alpha as well as with its Locked sprite.
		Assert.Equal(0.75f, selection.bikes[2].GetComponent<Image>().color.a);
		// With the variable at its starting value, the marker sits on bike 0.
		Assert.Equal(selection.bikes[0], selection.marker.parent);
	}

	[Fact]
	public void PickerClosesOnPauseAndNamesTheSelectedBike()
	{
		OpenPicker();
		Click("ChangeBike");
		TestGame.Frames(70);
		// A pause while the picker is open must collapse it back to the single ChangeBike button.
		KickStarter.stateHandler.gameState = GameState.Paused;
		TestGame.Frames(70);
		KickStarter.stateHandler.gameState = GameState.Normal;
		Assert.True(Shown("ChangeBike"));
		Assert.False(Shown("Variation 0") || Shown("CollapseArrow"));

		((MenuButton)menu.GetElementWithName("Variation 1")).hotspotLabel = "Rat bike";
		BikeTextHighlight highlight = selection.bikes[1].gameObject.AddComponent<BikeTextHighlight>();
		highlight.Highlight = new GameObject("Highlight", typeof(Text)).transform;
		TestGame.Frames(1);
		// Selecting bike 1 makes its highlight show that button's hotspot label.
		EventSystem.current.SetSelectedGameObject(selection.bikes[1].gameObject);
		Assert.Equal("Rat bike", highlight.Highlight.GetComponent<Text>().text);
	}
}
