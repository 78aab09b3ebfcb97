// Plain stand-in for the Adventure Creator toolkit: InvItem, InventoryManager, RuntimeInventory.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	public enum SelectItemMode { Use, Give }

	[System.Serializable]
	public class InvItem
	{
		public int id;
		public string label = "";
		public string altLabel = "";
		public int lineID = -1;
		public int binID;
		public int count = 1;
		public bool carryOnStart;
		public Texture tex;
		public bool useCustomDragVisuals;
		public bool ForceAltLabelUntilSettingNextLineID;
		public ActionListAsset unhandledActionList;

		// The alt label (if set) or label, translated by lineID unless ForceAltLabelUntilSettingNextLineID.
		public string GetLabel (int languageNumber)
		{
			string text = string.IsNullOrEmpty (altLabel) ? label : altLabel;
			if (languageNumber > 0 && lineID >= 0 && !ForceAltLabelUntilSettingNextLineID)
			{
				return KickStarter.runtimeLanguages.GetTranslation (text, lineID, languageNumber);
			}
			return text;
		}

		public string GetFullLabel (int languageNumber)
		{
			return GetLabel (languageNumber);
		}
	}

	// The inventory items (with their category as binID) are game data: the lists the start (or a test) fills.
	public class InventoryManager : ScriptableObject
	{
		public List<InvItem> items = new List<InvItem> ();

		public InvItem GetItem (int _id)
		{
			return items.Find (item => item.id == _id);
		}

		public InvItem[] GetItemsInCategory (int categoryID)
		{
			return items.FindAll (item => item.binID == categoryID).ToArray ();
		}
	}

	// The player's items (localItems) and the selected one; changes raise the EventManager's inventory events.
	public class RuntimeInventory : MonoBehaviour
	{
		public List<InvItem> localItems = new List<InvItem> ();
		public ActionListAsset unhandledHotspot;
		public InvItem SelectedItem { get; private set; }
		public InvItem LastSelectedItem { get; private set; }
		bool selectedAnimating;

		public bool HasControllerSelectedInventory => SelectedItem != null && KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController;

		protected void Awake ()
		{
			foreach (InvItem item in KickStarter.inventoryManager.items)
			{
				if (item.carryOnStart) localItems.Add (item);
			}
		}

		public InvItem GetItem (int _id)
		{
			return localItems.Find (item => item.id == _id);
		}

		public InvItem[] GetItemsInCategory (int categoryID)
		{
			return localItems.FindAll (item => item.binID == categoryID).ToArray ();
		}

		/// <summary>
		/// playerID is ignored in this stub, so items always go to localItems, unlike Adventure
		/// Creator, which with player switching can add them to another player's inventory.
		/// </summary>
		public void Add (int _id, int amount, bool selectAfter, int playerID = -1, bool addToFront = false)
		{
			InvItem item = GetItem (_id);
			if (item == null)
			{
				item = KickStarter.inventoryManager.GetItem (_id);
				if (item == null) return;
				item.count = amount;
				if (addToFront) localItems.Insert (0, item);
				else localItems.Add (item);
			}
			else
			{
				item.count += amount;
			}
			EventManager.Call_OnInventoryAdd (item, amount);
			if (selectAfter) SelectItem (item);
		}

		public void Remove (int _id, int amount, bool setAmount, int playerID)
		{
			InvItem item = GetItem (_id);
			if (item == null) return;
			item.count = setAmount ? item.count - amount : 0;
			if (item.count <= 0)
			{
				if (item == SelectedItem) SetNull ();
				localItems.Remove (item);
			}
			EventManager.Call_OnInventoryRemove (item, amount);
		}

		public void RemoveAll ()
		{
			foreach (InvItem item in localItems.ToArray ())
			{
				Remove (item.id, item.count, false, -1);
			}
		}

		public void SelectItem (InvItem item, SelectItemMode selectItemMode = SelectItemMode.Use)
		{
			if (item == null)
			{
				SetNull ();
				return;
			}
			SelectedItem = item;
			LastSelectedItem = item;
			EventManager.Call_OnInventorySelect (item);
		}

		public void SetNull (bool playSound = true)
		{
			InvItem item = SelectedItem;
			SelectedItem = null;
			if (item != null) EventManager.Call_OnInventoryDeselect (item);
		}

		public void SetSelectedAnimating (bool state)
		{
			selectedAnimating = state;
		}

		/// <summary>
		/// Gives a fixed English prefix and ignores item and languageNumber in this stub, unlike
		/// Adventure Creator, which takes the prefix text from its cursor settings and translates
		/// it.
		/// </summary>
		public string GetHotspotPrefixLabel (InvItem item, string itemName, int languageNumber)
		{
			return "Use " + itemName + " on";
		}
	}
}
