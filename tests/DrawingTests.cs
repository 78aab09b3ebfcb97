/*
 * Drives the Drawing and DrawingSelection menus with element clicks and frame steps. It then
 * checks what they leave behind: global variables, puzzle flags, element visibility and the sprite
 * on show. OpenDrawing and StartSelection build the scene objects each menu reads, and HoldDrawing
 * puts drawings into the inventory. Every test calls TestGame.Start before it builds anything. The
 * selection tests rely on each pick's cutscene sending ShowOptions back to the puzzle object,
 * because that is what lets the next pick be made.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrawingTests
{
	/// <summary>
	/// Each child gets a RectTransform so that it can sit inside a UI canvas, and the caller
	/// receives the component that was added.
	/// </summary>
	static T Child<T>(GameObject parent, string name) where T : Component
	{
		GameObject child = new GameObject(name, typeof(RectTransform));
		child.transform.SetParent(parent.transform);
		return child.AddComponent<T>();
	}

	// The Drawing menu's canvas: a group with its image per drawing, the page arrows and the sound.
	static Drawing OpenDrawing(params string[] drawings)
	{
		GameObject canvas = new GameObject("Drawing", typeof(RectTransform));
		// The canvas stays inactive while its components are added and its fields are filled.
		// Unity does not run Awake on an inactive object, so Drawing does not start up with its
		// fields half set.
		canvas.SetActive(false);
		canvas.AddComponent<Sound>();
		Child<Button>(canvas, "Left");
		Child<Button>(canvas, "Right");
		Drawing drawing = canvas.AddComponent<Drawing>();
		// There is one group root per name, in the order given, and each root is named after its
		// drawing.
		drawing.lDrawingGroupRoots = new RectTransform[drawings.Length];
		for (int i = 0; i < drawings.Length; i++)
		{
			drawing.lDrawingGroupRoots[i] = Child<RectTransform>(canvas, drawings[i]);
			Child<TranslatedImage>(drawing.lDrawingGroupRoots[i].gameObject, "Image").Translations = new TranslationImages();
		}
		// includeInactive must be true because the canvas is still inactive, and without it
		// GetComponentInChildren skips inactive objects.
		drawing.imageComponent = drawing.lDrawingGroupRoots[0].GetComponentInChildren<TranslatedImage>(true);
		// LeftHalf and WholeDrawing are separate Sprite instances, so Assert.Same can tell which
		// one the image shows.
		drawing.LeftHalf = new TranslationImages { english = new Sprite() };
		drawing.WholeDrawing = new TranslationImages { english = new Sprite() };
		Menu menu = PlayerMenus.GetMenuWithName("Drawing");
		menu.LoadUnityUI(canvas.AddComponent<Canvas>());
		menu.TurnOn(false);
		// One frame lets the menu's turn-on take effect before the caller checks visibility.
		TestGame.Frames(1);
		return drawing;
	}

	static void HoldDrawing(int id, string label)
	{
		// The item definition is registered before the runtime inventory is given one of it. The
		// label matches the group root names that the tests pass to OpenDrawing.
		KickStarter.inventoryManager.items.Add(new InvItem { id = id, label = label, binID = 4 });
		KickStarter.runtimeInventory.Add(id, 1, false);
	}

	static bool Visible(string element)
	{
		return PlayerMenus.GetElementWithName("Drawing", element).IsVisible;
	}

	[Fact]
	public void TheRightArrowTurnsToTheNextDrawing()
	{
		TestGame.Start();
		HoldDrawing(50, "iSketchA");
		HoldDrawing(51, "iSketchB");
		// ViewedDrawing holds the id of the drawing on show. 50 is the first of the two held
		// drawings, so only the Right arrow is expected to show.
		GlobalVariables.GetVariable("ViewedDrawing").IntegerValue = 50;
		Drawing drawing = OpenDrawing("iSketchA", "iSketchB");
		Assert.True(Visible("Right"));
		Assert.False(Visible("Left"));

		Menu menu = PlayerMenus.GetMenuWithName("Drawing");
		// The click moves ViewedDrawing from 50 to 51, hides the first group's image and shows the
		// second's. The arrows then swap, because 51 is the last held drawing.
		menu.GetElementWithName("Right").ProcessClick(menu, 0, MouseState.SingleClick);

		Assert.Equal(51, GlobalVariables.GetVariable("ViewedDrawing").IntegerValue);
		Assert.False(drawing.lDrawingGroupRoots[0].GetComponentInChildren<TranslatedImage>(true).gameObject.activeSelf);
		Assert.True(drawing.lDrawingGroupRoots[1].GetComponentInChildren<TranslatedImage>(true).gameObject.activeSelf);
		Assert.False(Visible("Right"));
		Assert.True(Visible("Left"));
	}

	[Fact]
	public void NathansDrawingShowsItsHalfUntilItIsFixed()
	{
		TestGame.Start();
		KickStarter.runtimeInventory.Add(1, 1, false);
		HoldDrawing(50, "iSketchA");
		GlobalVariables.GetVariable("ViewedDrawing").IntegerValue = 1;
		Drawing drawing = OpenDrawing("iDrawing", "iSketchA");
		// While the puzzle flag is unset, the image shows LeftHalf and the Right arrow stays
		// hidden, even though iSketchA is held.
		Assert.Same(drawing.LeftHalf.english, drawing.imageComponent.sprite);
		Assert.False(Visible("Right") || Visible("RippedPage") || Visible("Nathan"));
		Assert.True(Visible("RedMan"));

		PuzzleFlags.SetSolved("Fixed Nathan's Drawing");
		// No click happens here. Turning the menu off and on again is the only step between
		// setting the flag and expecting WholeDrawing.
		PlayerMenus.GetMenuWithName("Drawing").TurnOff(false);
		PlayerMenus.GetMenuWithName("Drawing").TurnOn(false);

		Assert.Same(drawing.WholeDrawing.english, drawing.imageComponent.sprite);
		Assert.False(Visible("RippedPage"));
		Assert.True(Visible("Nathan") && Visible("RedMan"));
	}

	// The picture-ordering puzzle: each pick's cutscene calls ShowOptions on the puzzle's object.
	static DrawingSelection StartSelection()
	{
		DrawingSelection selection = new GameObject("DrawingSelection").AddComponent<DrawingSelection>();
		ActionListAsset cutscene = ScriptableObject.CreateInstance<ActionListAsset>();
		ActionExecuteSendMessage showOptions = ScriptableObject.CreateInstance<ActionExecuteSendMessage>();
		showOptions.ScriptObject = selection.gameObject;
		showOptions.MethodName = "ShowOptions";
		cutscene.actions.Add(showOptions);
		// The same cutscene serves all five picks, and each run sends ShowOptions to the selection
		// object.
		selection.lCutscenes = new[] { cutscene, cutscene, cutscene, cutscene, cutscene };
		// Each pick appends its number to the DrawingSelection text variable. Picking 3, 2, 5 and
		// then 4, 6 builds "32546", which matches this combo.
		selection.CorrectCombo = "32546";
		// Success and Failure each solve a different flag, so the assertions can tell which list
		// ran.
		selection.Success = TestGame.FlagList(ePuzzleFlag.eDistractedLenny);
		selection.Failure = TestGame.FlagList(ePuzzleFlag.eHasRepairedLightBulb);
		return selection;
	}

	static void Pick(params int[] drawings)
	{
		Menu menu = PlayerMenus.GetMenuWithName("DrawingSelection");
		foreach (int drawing in drawings)
		{
			// The menu is turned on before every click, and three frames follow so the cutscene's
			// ShowOptions can finish before the next pick.
			menu.TurnOn(false);
			menu.GetElementWithName("Drawing" + drawing).ProcessClick(menu, 0, MouseState.SingleClick);
			TestGame.Frames(3);
		}
	}

	[Fact]
	public void PickingTheDrawingsInOrderRunsTheSuccessCutscene()
	{
		TestGame.Start();
		StartSelection();

		Pick(3, 2, 5);
		// Part way through the combo, the variable holds "325" and a button that has been picked
		// is hidden.
		Assert.Equal("325", GlobalVariables.GetVariable("DrawingSelection").TextValue);
		Assert.False(PlayerMenus.GetElementWithName("DrawingSelection", "Drawing3").IsVisible);
		Pick(4, 6);

		Assert.True(PuzzleFlags.IsSolved((int)ePuzzleFlag.eDistractedLenny));
		Assert.False(PuzzleFlags.IsSolved((int)ePuzzleFlag.eHasRepairedLightBulb));
	}

	[Fact]
	public void AWrongOrderStartsThePicksAgain()
	{
		TestGame.Start();
		StartSelection();
		// This test gives the menu a real canvas with Button children Drawing2 to Drawing6, so a
		// button can be clicked directly later on.
		GameObject canvas = new GameObject("DrawingSelection", typeof(RectTransform));
		for (int i = 2; i <= 6; i++) Child<Button>(canvas, "Drawing" + i);
		PlayerMenus.GetMenuWithName("DrawingSelection").LoadUnityUI(canvas.AddComponent<Canvas>());

		// "23456" differs from "32546", so the Failure list runs. The variable is then emptied and
		// the picked buttons show again.
		Pick(2, 3, 4, 5, 6);

		Assert.True(PuzzleFlags.IsSolved((int)ePuzzleFlag.eHasRepairedLightBulb));
		Assert.Equal("", GlobalVariables.GetVariable("DrawingSelection").TextValue);
		Assert.True(PlayerMenus.GetElementWithName("DrawingSelection", "Drawing3").IsVisible);
		Assert.False(PuzzleFlags.IsSolved((int)ePuzzleFlag.eDistractedLenny));
		PlayerMenus.GetMenuWithName("DrawingSelection").TurnOn(false);
		// Clicking the Unity Button itself, rather than the menu element, still records the pick,
		// so the variable reads "3".
		canvas.transform.Find("Drawing3").GetComponent<Button>().OnPointerClick(null);
		Assert.Equal("3", GlobalVariables.GetVariable("DrawingSelection").TextValue);
	}
}
