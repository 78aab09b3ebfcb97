/*
 * Builds the bag toggle and the Inventory menu's canvas, and checks how the inventory is shown and
 * used. The tests cover opening and closing with the bag, paging a bar with more items than slots,
 * the selected-item icon, custom drag copies, dropping items on scene buttons, and renaming a file
 * over many frames. Bar builds the canvas inactive and loads it into the Inventory menu, and tests
 * read its slots back through the grid's children. Settings such as inputMethod and item textures
 * are set before the items are added, so the components see them on the frames that follow.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;

public class InventoryTests
{
	/// <summary>
	/// Each pointer click on the bag toggles the Inventory menu and swaps the bag sprite between
	/// open and closed.
	/// </summary>
	[Fact]
	public void ClickingTheBagOpensAndClosesTheInventory()
	{
		TestGame.Start();
		ToggleInv bag = TestGame.Bag();
		KickStarter.runtimeInventory.Add(0, 1, false);
		TestGame.Frames(2);
		Assert.Same(bag.sprBagClosed, bag.thisButton.image.sprite);

		bag.thisButton.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
		TestGame.Frames(1);
		Assert.True(PlayerMenus.GetMenuWithName("Inventory").IsEnabled());
		Assert.Same(bag.sprBagOpen, bag.thisButton.image.sprite);

		bag.thisButton.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
		TestGame.Frames(1);
		Assert.True(PlayerMenus.GetMenuWithName("Inventory").IsOff());
		Assert.Same(bag.sprBagClosed, bag.thisButton.image.sprite);
	}

	// The Inventory menu's canvas: the bar with its slots (btnSlot1.., the first with its label) and shifters, menu on.
	static Inventory Bar(int slots)
	{
		GameObject canvas = new GameObject("Inventory", typeof(Canvas));
		// The canvas is kept inactive while it is built, so none of its components start before
		// the slots, label and shifters are in place.
		canvas.SetActive(false);
		Inventory bar = canvas.AddComponent<Inventory>();
		bar.m_InvRoot = TestGame.Child(canvas, "Root", typeof(RectTransform), typeof(AutoAlignAspect)).GetComponent<RectTransform>();
		bar.m_Grid = TestGame.Child(bar.m_InvRoot.gameObject, "Grid", typeof(RectTransform), typeof(GridLayoutGroup)).GetComponent<GridLayoutGroup>();
		// Slots btnSlot1 to btnSlotN sit 100 units apart on x; for example, 3 slots lie at x 100,
		// 200 and 300.
		for (int i = 1; i <= slots; i++)
			TestGame.Child(bar.m_Grid.gameObject, "btnSlot" + i, typeof(RectTransform), typeof(Image), typeof(InventoryButton)).transform.position = new Vector3(i * 100, 0, 0);
		// Only the first slot carries the text highlight. Its label is a Text under a separate
		// Label object.
		InventoryTextHighlight label = bar.m_Grid.transform.GetChild(0).gameObject.AddComponent<InventoryTextHighlight>();
		label.Highlight = TestGame.Child(canvas, "Label", typeof(RectTransform)).transform;
		TestGame.Child(label.Highlight.gameObject, "Text", typeof(RectTransform), typeof(Text));
		TestGame.Child(bar.m_Grid.gameObject, "ShiftLeft", typeof(RectTransform), typeof(Image), typeof(Button)).transform.position = new Vector3(100, 500, 0);
		TestGame.Child(bar.m_Grid.gameObject, "ShiftRight", typeof(RectTransform), typeof(Image), typeof(Button)).transform.position = new Vector3(100, 500, 0);
		AC.Menu menu = PlayerMenus.GetMenuWithName("Inventory");
		menu.LoadUnityUI(canvas.GetComponent<Canvas>());
		menu.TurnOn(false);
		return bar;
	}

	[Fact]
	public void MoreItemsThanSlotsShowTheShiftersThatMoveAPageWhoseSlotsPickItemsUpAndFilesAreNotCounted()
	{
		TestGame.Start();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		// Controller input, so moves between slots go through OnMove.
		KickStarter.settingsManager.inputMethod = InputMethod.KeyboardOrController;
		Inventory bar = Bar(3);
		AC.Menu menu = PlayerMenus.GetMenuWithName("Inventory");
		MenuInventoryBox box = (MenuInventoryBox)menu.GetElementWithName("InventoryBox");
		MenuButton left = (MenuButton)menu.GetElementWithName("ShiftLeft");
		// Six items for three slots. After paging, the second page starts at offset 3 with item 12
		// in the first slot.
		foreach (int id in new[] { 41, 0, 1, 12, 18, 23 })
			KickStarter.runtimeInventory.Add(id, 1, false);
		TestGame.Frames(2);
		InventoryButton first = bar.m_Grid.transform.GetChild(0).GetComponent<InventoryButton>();
		InventoryButton last = bar.m_Grid.transform.GetChild(box.maxSlots - 1).GetComponent<InventoryButton>();
		// The left shifter is shown because the items overflow the slots, but it is not clickable
		// at offset 0.
		Assert.True(left.IsVisible);
		Assert.False(left.isClickable);

		// Moving right from the last slot pages forward by maxSlots and moves the selection to the
		// first slot.
		EventSystem.current.SetSelectedGameObject(last.gameObject);
		last.OnMove(new AxisEventData(EventSystem.current) { moveDir = MoveDirection.Right });
		TestGame.Frames(1);
		Assert.Equal(box.maxSlots, box.GetOffset());
		Assert.Same(first.gameObject, EventSystem.current.currentSelectedGameObject);
		Assert.True(left.isClickable);
		Assert.Equal("iDrowningReport", first.GetComponent<InventoryTextHighlight>().Highlight.GetComponentInChildren<Text>().text);
		// The first click selects the slot's item and the second clears the selection.
		first.OnPointerClick(new PointerEventData(EventSystem.current));
		Assert.Same(KickStarter.runtimeInventory.GetItem(12), KickStarter.runtimeInventory.SelectedItem);
		first.OnPointerClick(new PointerEventData(EventSystem.current));
		Assert.Null(KickStarter.runtimeInventory.SelectedItem);
		// Moving left from the first slot pages back to offset 0.
		first.OnMove(new AxisEventData(EventSystem.current) { moveDir = MoveDirection.Left });
		Assert.Equal(0, box.GetOffset());

		// Paging forward again before removing makes the return to offset 0 come from the
		// removals. With 18 and 23 gone, the shifter hides.
		last.OnMove(new AxisEventData(EventSystem.current) { moveDir = MoveDirection.Right });
		KickStarter.runtimeInventory.Remove(18, 1, false, -1);
		KickStarter.runtimeInventory.Remove(23, 1, false, -1);
		Assert.False(left.IsVisible);
		Assert.Equal(0, box.GetOffset());
	}

	[Fact]
	public void ASelectedItemOpensTheBagAndSlidesItsIconOutUntilDropped()
	{
		TestGame.Start();
		TestGame.HighlightPool();
		ToggleInv bag = TestGame.Bag();
		// A prompt icon under the selected-item image uses the bag's controller glyph set.
		GameObject prompt = TestGame.Child(bag.selectedInventory.gameObject, "Prompt", typeof(RectTransform), typeof(Image));
		prompt.AddComponent<ControllerButtonIcon>().ButtonImages = bag.controllerButton.ButtonImages;
		KickStarter.settingsManager.inputMethod = InputMethod.KeyboardOrController;
		TestGame.Frames(1);
		// The texture is set before item 0 is added as selected, so the icon's sprite is built
		// from it.
		KickStarter.inventoryManager.GetItem(0).tex = new Texture2D(8, 8);
		KickStarter.runtimeInventory.Add(0, 1, true);
		// Forty frames let the icon come in; alpha above zero shows it is visible, and the bag
		// shows open.
		TestGame.Frames(40);
		Image icon = bag.selectedInventory.GetComponent<Image>();
		Assert.Same(bag.sprBagOpen, bag.thisButton.image.sprite);
		Assert.Same(KickStarter.inventoryManager.GetItem(0).tex, icon.sprite.texture);
		Assert.True(icon.color.a > 0f);

		// Dropping the item closes the bag, and after forty frames the icon's alpha is zero.
		KickStarter.runtimeInventory.SetNull();
		TestGame.Frames(40);
		Assert.Same(bag.sprBagClosed, bag.thisButton.image.sprite);
		Assert.Equal(0f, icon.color.a);
	}

	[Fact]
	public void AFileWithItsOwnDragVisualsIsDraggedAsALabelledCopyAndLeavesTheBagClosed()
	{
		TestGame.Start();
		TestGame.HighlightPool();
		ToggleInv bag = TestGame.Bag();
		GameObject cursor = new GameObject("Cursor", typeof(RectTransform));
		cursor.AddComponent<UnityUICursor>().cursorRect = (RectTransform)cursor.transform;
		// The mouse is at (10.4, 20.6) and the drag copy lands at local (10, 21), so the position
		// is rounded to whole units.
		Input.mousePosition = new Vector3(10.4f, 20.6f, 0f);
		DragFile desktop = new GameObject("Desktop", typeof(RectTransform)).AddComponent<DragFile>();
		desktop.DragTemplate = new GameObject("Drag", typeof(RectTransform), typeof(Image));
		TestGame.Child(desktop.DragTemplate, "Label", typeof(RectTransform), typeof(Text));
		InvItem picture = KickStarter.inventoryManager.GetItem(41);
		// With custom drag visuals the item goes to DragFile as a labelled copy, and the bag stays
		// closed.
		picture.useCustomDragVisuals = true;
		picture.tex = new Texture2D(8, 8);
		KickStarter.runtimeInventory.Add(41, 1, true);
		TestGame.Frames(2);
		Text label = desktop.GetComponentInChildren<Text>();
		Assert.Equal("iPicture", label.text);
		Assert.Equal(new Vector3(10f, 21f, 0f), desktop.transform.GetChild(0).localPosition);
		Assert.Same(bag.sprBagClosed, bag.thisButton.image.sprite);

		// After the drop no active Text is left under the desktop.
		KickStarter.runtimeInventory.SetNull();
		TestGame.Frames(2);
		Assert.Null(desktop.GetComponentInChildren<Text>());
	}

	[Fact]
	public void AnItemDroppedOnAHighlightedSceneButtonRunsItsInteractionElseAnUnhandledOne()
	{
		TestGame.Start();
		TestGame.HighlightPool();
		KickStarter.runtimeInventory.Add(0, 1, false);
		KickStarter.runtimeInventory.Add(12, 1, false);
		KickStarter.runtimeInventory.Add(18, 1, false);
		GameObject drawer = new GameObject("Drawer", typeof(RectTransform), typeof(Image), typeof(CustomButton), typeof(Hotspot), typeof(ButtonInvHandler));
		// The drawer handles item 0 with a list that solves flag 40. Item 12 has its own unhandled
		// list for flag 1, and the inventory-wide unhandled hotspot list solves flag 62.
		drawer.GetComponent<Hotspot>().invButtons.Add(new HotspotButton { invID = 0, assetFile = TestGame.FlagList((ePuzzleFlag)40) });
		KickStarter.inventoryManager.GetItem(12).unhandledActionList = TestGame.FlagList((ePuzzleFlag)1);
		GameObject box = new GameObject("Box", typeof(RectTransform), typeof(Image), typeof(CustomToggle), typeof(Hotspot), typeof(ToggleInvHandler));
		KickStarter.runtimeInventory.unhandledHotspot = TestGame.FlagList((ePuzzleFlag)62);
		// Hovers the target if one is given, then selects and drops the item, and waits three
		// frames for the resulting list to run.
		void Drop(int id, Selectable on)
		{
			if (on) on.OnPointerEnter(new PointerEventData(null));
			KickStarter.runtimeInventory.SelectItem(KickStarter.runtimeInventory.GetItem(id));
			KickStarter.runtimeInventory.SetNull();
			TestGame.Frames(3);
		}

		// A drop with nothing highlighted runs no list.
		Drop(0, null);
		Assert.False(PuzzleFlags.IsSolved(40));
		Drop(0, drawer.GetComponent<CustomButton>());
		Assert.True(PuzzleFlags.IsSolved(40));
		// The drop also clears the button's highlight.
		Assert.False(drawer.GetComponent<CustomButton>().isHighlighted);
		// The drawer has no entry for item 12, so the item's own unhandled list runs.
		Drop(12, drawer.GetComponent<CustomButton>());
		Assert.True(PuzzleFlags.IsSolved(1));
		// The box has no entries and item 18 has no unhandled list set here, so the inventory-wide
		// list runs.
		Drop(18, box.GetComponent<CustomToggle>());
		Assert.True(PuzzleFlags.IsSolved(62));
	}

	[Fact]
	public void RenamingAFileErasesItsLabelThenTypesTheNewName()
	{
		TestGame.Start();
		KickStarter.runtimeInventory.Add(41, 1, false);
		GameObject desk = new GameObject("Desk");
		RewriteFilename rewrite = desk.AddComponent<RewriteFilename>();
		rewrite.WritingNameUpdate = TestGame.Vars(desk, "IsWritingFileName");
		// IsWritingFileName is set to 1 beforehand and reads 0 once the new name is typed.
		rewrite.WritingNameUpdate.GetVariable("IsWritingFileName").SetValue(1);
		InvItem picture = KickStarter.runtimeInventory.GetItem(41);
		rewrite.ChangeName(41);
		// After 60 frames the old label is erased. After 300 more, the new name is written and the
		// variable is cleared.
		TestGame.Frames(60);
		Assert.Equal("", picture.altLabel);
		TestGame.Frames(300);
		Assert.Equal("bright_picture.bmp", picture.GetLabel(0));
		Assert.Equal(0, rewrite.WritingNameUpdate.GetVariable("IsWritingFileName").IntegerValue);
	}
}
