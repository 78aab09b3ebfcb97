/*
 * Runs inventory actions through TestGame.Run and checks their effect on the bag button, the
 * IsInvDisabled variable, menu visibility, item labels, held items and puzzle flags. Disable and
 * enable toggle the variable together with the bag sprite. Lock and unlock decide whether the bag
 * stays usable through a cutscene or a pause. Relabel, stash and use-in-place change the held
 * items, with a trailing flag action showing that the list went on past them.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using Xunit;

public class InventoryActionsTests
{
	[Fact]
	public void DisableGreysTheBagAndEnableBringsItBack()
	{
		TestGame.Start();
		ToggleInv bag = TestGame.Bag();
		KickStarter.runtimeInventory.Add(0, 1, false);
		TestGame.Frames(2);

		TestGame.Run(ScriptableObject.CreateInstance<ActionInvDisable>());
		Assert.True(GlobalVariables.GetBooleanValue("IsInvDisabled"));
		Assert.Same(bag.sprBagDisabled, bag.thisButton.image.sprite);
		Assert.False(PlayerMenus.GetElementWithName("InGame", "InvButton").IsVisible);

		TestGame.Run(ScriptableObject.CreateInstance<ActionInvEnable>());
		Assert.False(GlobalVariables.GetBooleanValue("IsInvDisabled"));
		Assert.Same(bag.sprBagClosed, bag.thisButton.image.sprite);
		Assert.True(PlayerMenus.GetElementWithName("InGame", "InvButton").IsVisible);
	}

	[Fact]
	public void RelabelAndStashChangeTheHeldItems()
	{
		TestGame.Start();
		KickStarter.runtimeInventory.Add(0, 1, false);
		KickStarter.runtimeInventory.Add(12, 3, false);
		ActionInventoryRelabel relabel = ActionInventoryRelabel.CreateNew_Relabel(12, "Old report");
		TestGame.Run(relabel);
		Assert.Equal("Old report", KickStarter.runtimeInventory.GetItem(12).altLabel);
		// Item 18 is not held at this point, yet the list still reaches the flag action after the
		// relabel.
		TestGame.Run(ActionInventoryRelabel.CreateNew_Relabel(18, "Grandpa's report"), TestGame.Flag(40));
		Assert.True(PuzzleFlags.IsSolved(40));

		InventoryStash stash = new GameObject("Stash").AddComponent<InventoryStash>();
		// The first stash empties the held items. A second stash while one is kept does not
		// replace it: retrieving gives back 0 and 12, and 18 is not among them.
		stash.StashInventory();
		Assert.Empty(KickStarter.runtimeInventory.localItems);
		KickStarter.runtimeInventory.Add(18, 1, false);
		stash.StashInventory();
		stash.RetrieveInventory();
		Assert.Equal(new[] { 0, 12 }, KickStarter.runtimeInventory.localItems.ConvertAll(i => i.id));
	}

	[Fact]
	public void ALockKeepsTheBagUpThroughTheNextCutsceneButNotAPauseUntilReleased()
	{
		TestGame.Start();
		ToggleInv bag = TestGame.Bag();
		KickStarter.runtimeInventory.Add(0, 1, false);
		ActionList background = new GameObject("Background").AddComponent<ActionList>();
		// A background list runs the lock outside any cutscene.
		background.actionListType = ActionListType.RunInBackground;
		background.actions.Add(ScriptableObject.CreateInstance<ActionInvLock>());
		background.Interact();
		TestGame.Frames(2);
		KickStarter.stateHandler.StartCutscene();
		TestGame.Frames(2);
		// While locked, the bag keeps its closed, usable sprite through the cutscene.
		Assert.Same(bag.sprBagClosed, bag.thisButton.image.sprite);

		// Unlocking inside the cutscene greys the bag at once, and ending the cutscene restores
		// it.
		TestGame.Run(ScriptableObject.CreateInstance<ActionInvUnlock>());
		Assert.Same(bag.sprBagDisabled, bag.thisButton.image.sprite);
		KickStarter.stateHandler.EndCutscene();
		TestGame.Frames(2);
		Assert.Same(bag.sprBagClosed, bag.thisButton.image.sprite);

		background.Interact();
		TestGame.Frames(2);
		// After locking again, a pause still greys the bag, so the lock covers cutscenes but not
		// pauses.
		KickStarter.stateHandler.gameState = GameState.Paused;
		TestGame.Frames(2);
		Assert.Same(bag.sprBagDisabled, bag.thisButton.image.sprite);
	}

	[Fact]
	public void UsingAnItemInPlaceTakesItFromItsHotspotUntilThatItemIsDropped()
	{
		TestGame.Start();
		// Both items share binID 1. With itemID 1, the use action selects item 51, removes it from
		// the held items and turns the drawer hotspot off.
		KickStarter.inventoryManager.items.Add(new InvItem { id = 50, label = "iKey", binID = 1 });
		KickStarter.inventoryManager.items.Add(new InvItem { id = 51, label = "iLighter", binID = 1 });
		Hotspot drawer = TestGame.Hotspot("Drawer", 0f, 0f);
		drawer.gameObject.AddComponent<ItemInHotspot>().itemID = 1;
		ActionUseInvInPlace use = ScriptableObject.CreateInstance<ActionUseInvInPlace>();
		use.hotspot = drawer;
		TestGame.Run(use);
		TestGame.Frames(15);
		Assert.Equal(51, KickStarter.runtimeInventory.SelectedItem.id);
		Assert.Null(KickStarter.runtimeInventory.GetItem(51));
		Assert.False(drawer.IsOn());

		// Dropping item 50 leaves the drawer off. Only dropping item 51, the one taken from it,
		// turns the drawer back on.
		KickStarter.runtimeInventory.SelectItem(KickStarter.inventoryManager.GetItem(50));
		KickStarter.runtimeInventory.SetNull();
		Assert.False(drawer.IsOn());
		KickStarter.runtimeInventory.SelectItem(KickStarter.inventoryManager.GetItem(51));
		KickStarter.runtimeInventory.SetNull();
		Assert.True(drawer.IsOn());

		// With itemID 2 nothing is selected, yet the list still reaches the flag.
		drawer.GetComponent<ItemInHotspot>().itemID = 2;
		TestGame.Run(use, TestGame.Flag(40));
		TestGame.Frames(15);
		Assert.True(PuzzleFlags.IsSolved(40));
		Assert.Null(KickStarter.runtimeInventory.SelectedItem);
	}
}
