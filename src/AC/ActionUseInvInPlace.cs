/*
 * Uses an inventory item at a hotspot without adding it to the inventory. The hotspot is resolved
 * from constantID or the serialized field. Run waits 0.2 seconds on its first call and makes the
 * selection on the second; Skip selects at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AC
{

	[System.Serializable]
	public class ActionUseInvInPlace : Action
	{
		public int constantID;

		public Hotspot hotspot;
		protected Hotspot runtimeHotspot;

		public ActionUseInvInPlace()
		{
			this.isDisplayed = true;
			category = ActionCategory.Inventory;
			title = "Use item in Hotspot";
			description = "Select an inventory item and use it immediately without adding it to the inventory.";
		}

		override public void AssignValues(List<ActionParameter> parameters)
		{
			// Parameters are not consulted for the hotspot: the parameter ID passed is always -1.
			runtimeHotspot = AssignFile<Hotspot>(parameters, -1, constantID, hotspot);
		}

		override public float Run()
		{
			if (!isRunning)
			{
				isRunning = true;
				return 0.2f;
			}
			else
			{

				SelectHotspotInventoryItem();
				isRunning = false;
				return 0.0f;
			}
		}

		/// <summary>
		/// Looks up the ItemInHotspot on the hotspot or a parent. If it yields an item, the hotspot
		/// is turned off, the item is selected for use, and the "Hotspot" menu is forced off with
		/// the interaction label refreshed.
		/// </summary>
		private void SelectHotspotInventoryItem()
		{
			if (runtimeHotspot != null)
			{
				var itemInHotspot = runtimeHotspot.GetComponentInParent<ItemInHotspot>();
				if (itemInHotspot != null)
				{
					// Only items in category 1 are searched, and itemID indexes that list by
					// position, not by item ID, as ItemInHotspot reads it too; past its end nothing
					// is found.
					var items = KickStarter.inventoryManager.GetItemsInCategory(1);
					var foundItem = itemInHotspot.itemID < items.Length ? items[itemInHotspot.itemID] : null;
					if (foundItem != null)
					{
						runtimeHotspot.TurnOff();
						KickStarter.runtimeInventory.SelectItem(foundItem, SelectItemMode.Use);
						var hotspotMenu = PlayerMenus.GetMenuWithName("Hotspot");
						if (hotspotMenu)
						{
							hotspotMenu.ForceOff(true);
							KickStarter.playerInteraction.UpdateInteractionLabel();
						}
					}
				}
			}
            // Runs whether or not an item was found, so the cursor is redrawn in every case.
            KickStarter.playerCursor.DrawCursor();
        }

		public override void Skip()
		{
			SelectHotspotInventoryItem();
		}

	}

}
