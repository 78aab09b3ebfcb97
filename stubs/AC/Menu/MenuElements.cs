// Plain stand-in for the Adventure Creator toolkit: the Menu element types.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AC
{
	public class MenuButton : MenuElement
	{
		public string label = "";
		public int lineID = -1;
		public string hotspotLabel = "";
		public bool changeCursor;
		public int cursorID;
		public AC_ButtonClickType buttonClickType = AC_ButtonClickType.CustomScript;
		public ActionListAsset actionList;
		public string switchMenuTitle = "";
		public string inventoryBoxTitle = "";
		public AC_ShiftInventory shiftInventory;
		public int shiftAmount = 1;
		public UnityEngine.UI.Button uiButton;
		public Text uiText;

		protected override Component UIComponent => uiButton;

		public Color TextColor
		{
			get { return uiText != null ? uiText.color : Color.white; }
			set
			{
				if (uiText != null)
				{
					uiText.color = value;
				}
			}
		}

		public override void LoadUnityUI(Menu _menu, Canvas canvas)
		{
			base.LoadUnityUI(_menu, canvas);
			uiButton = LinkUIElement<UnityEngine.UI.Button>(canvas);
			uiText = uiButton != null ? uiButton.GetComponentInChildren<Text>() : null;
			if (uiButton != null)
			{
				uiButton.onClick.AddListener(() => ProcessClick(parentMenu, 0, MouseState.SingleClick));
			}
		}

		public void SetUIInteractableState(bool state)
		{
			if (uiButton != null)
			{
				uiButton.interactable = state;
			}
		}

		public override string GetLabel(int slot, int languageNumber)
		{
			return KickStarter.runtimeLanguages.GetTranslation(label, lineID, languageNumber);
		}

		public override void PreDisplay(int _slot, int languageNumber, bool isActive)
		{
			if (uiText != null)
			{
				uiText.text = GetLabel(_slot, languageNumber);
			}
		}

		protected override void RunClick(Menu _menu, int _slot)
		{
			switch (buttonClickType)
			{
				case AC_ButtonClickType.TurnOffMenu:
					_menu.TurnOff();
					break;
				case AC_ButtonClickType.Crossfade:
				case AC_ButtonClickType.CrossfadeAll:
					Menu other = PlayerMenus.GetMenuWithName(switchMenuTitle);
					_menu.TurnOff();
					if (other != null)
					{
						other.TurnOn();
					}
					break;
				case AC_ButtonClickType.OffsetElementSlot:
					MenuInventoryBox box = _menu.GetElementWithName(inventoryBoxTitle) as MenuInventoryBox;
					if (box != null)
					{
						box.Shift(shiftInventory, shiftAmount);
						EventManager.Call_OnMenuElementShift(box, shiftInventory);
					}
					break;
				case AC_ButtonClickType.RunActionList:
					if (actionList != null)
					{
						AdvGame.RunActionListAsset(actionList);
					}
					break;
			}
		}
	}

	public class MenuLabel : MenuElement
	{
		public string label = "";
		public int lineID = -1;
		public string[] labelVariables;
		public Text uiText;

		protected override Component UIComponent => uiText;

		public Color color
		{
			get { return uiText != null ? uiText.color : Color.white; }
			set
			{
				if (uiText != null)
				{
					uiText.color = value;
				}
			}
		}

		public override void Declare()
		{
			base.Declare();
			isClickable = false;
		}

		public override void LoadUnityUI(Menu _menu, Canvas canvas)
		{
			base.LoadUnityUI(_menu, canvas);
			uiText = LinkUIElement<Text>(canvas);
		}

		public override string GetLabel(int slot, int languageNumber)
		{
			string text = KickStarter.runtimeLanguages.GetTranslation(label, lineID, languageNumber);
			return (labelVariables != null && labelVariables.Length > 0) ? string.Format(text, labelVariables) : text;
		}

		public void UpdateLabelText(int languageNumber = 0)
		{
			if (uiText != null)
			{
				uiText.text = GetLabel(0, languageNumber);
			}
		}

		public override void PreDisplay(int _slot, int languageNumber, bool isActive)
		{
			UpdateLabelText(languageNumber);
		}
	}

	public class MenuToggle : MenuElement
	{
		public string label = "";
		public int lineID = -1;
		public Toggle uiToggle;

		protected override Component UIComponent => uiToggle;

		public bool isOn
		{
			get { return uiToggle != null ? uiToggle.isOn : on; }
			set
			{
				on = value;
				if (uiToggle != null)
				{
					uiToggle.isOn = value;
				}
			}
		}

		bool on, fromUI;

		public override void LoadUnityUI(Menu _menu, Canvas canvas)
		{
			base.LoadUnityUI(_menu, canvas);
			uiToggle = LinkUIElement<Toggle>(canvas);
			if (uiToggle != null)
			{
				uiToggle.onValueChanged.AddListener(value =>
				{
					if (value != on)
					{
						on = value;
						fromUI = true;
						ProcessClick(parentMenu, 0, MouseState.SingleClick);
						fromUI = false;
					}
				});
			}
		}

		// The label with its state appended, as "Label : On".
		public override string GetLabel(int slot, int languageNumber)
		{
			return KickStarter.runtimeLanguages.GetTranslation(label, lineID, languageNumber) + (isOn ? " : On" : " : Off");
		}

		protected override void RunClick(Menu _menu, int _slot)
		{
			if (!fromUI)
			{
				isOn = !on;
			}
		}
	}

	public class MenuSlider : MenuElement
	{
		public float amount;
		public Slider uiSlider;

		protected override Component UIComponent => uiSlider;

		public override void LoadUnityUI(Menu _menu, Canvas canvas)
		{
			base.LoadUnityUI(_menu, canvas);
			uiSlider = LinkUIElement<Slider>(canvas);
		}

		public void ChangeValue(float newValue)
		{
			amount = newValue;
			if (uiSlider != null)
			{
				uiSlider.value = newValue;
			}
		}
	}

	public class MenuGraphic : MenuElement
	{
		public CursorIconBase graphic;
		public Image uiImage;

		protected override Component UIComponent => uiImage;

		public override void LoadUnityUI(Menu _menu, Canvas canvas)
		{
			base.LoadUnityUI(_menu, canvas);
			uiImage = LinkUIElement<Image>(canvas);
		}
	}

	// Shows the player's inventory items (of the listed categories if limitToCategory) from an offset, maxSlots at a time.
	public class MenuInventoryBox : MenuElement
	{
		public int maxSlots = 10;
		public float slotSpacing;
		public bool limitToCategory;
		public List<int> categoryIDs = new List<int>();
		public string[] uiSlotNames = new string[0];
		UnityEngine.UI.Button[] uiSlots = new UnityEngine.UI.Button[0];
		int offset;

		List<InvItem> Items => limitToCategory ? KickStarter.runtimeInventory.localItems.FindAll(item => categoryIDs.Contains(item.binID)) : KickStarter.runtimeInventory.localItems;

		public int GetOffset() { return offset; }
		public void ResetOffset() { offset = 0; }
		public void RecalculateSize(MenuSource source) { }

		// Slot i is the button named uiSlotNames[i]; a click on it is a click on slot i.
		public override void LoadUnityUI(Menu _menu, Canvas canvas)
		{
			base.LoadUnityUI(_menu, canvas);
			uiSlots = new UnityEngine.UI.Button[uiSlotNames.Length];
			for (int i = 0; i < uiSlots.Length; i++)
			{
				int slot = i;
				uiSlots[i] = LinkUIElement<UnityEngine.UI.Button>(canvas, uiSlotNames[i]);
				if (uiSlots[i] != null)
				{
					uiSlots[i].onClick.AddListener(() => ProcessClick(parentMenu, slot, MouseState.SingleClick));
				}
			}
		}

		public override GameObject GetObjectToSelect(int slotIndex = 0)
		{
			return (slotIndex >= 0 && slotIndex < uiSlots.Length && uiSlots[slotIndex] != null) ? uiSlots[slotIndex].gameObject : null;
		}

		public int GetNumSlots()
		{
			return Mathf.Max(0, Mathf.Min(maxSlots, Items.Count - offset));
		}

		public bool CanBeShifted(AC_ShiftInventory shiftType)
		{
			return shiftType == AC_ShiftInventory.ShiftPrevious ? offset > 0 : offset + maxSlots < Items.Count;
		}

		public void Shift(AC_ShiftInventory shiftType, int amount)
		{
			if (!CanBeShifted(shiftType))
			{
				return;
			}
			offset += shiftType == AC_ShiftInventory.ShiftPrevious ? -amount : amount;
			offset = Mathf.Clamp(offset, 0, Mathf.Max(0, Items.Count - maxSlots));
		}

		InvItem GetItem(int slot)
		{
			int index = slot + offset;
			return (index >= 0 && index < Items.Count) ? Items[index] : null;
		}

		// A click selects the slot's item, or deselects it if it is the selected one.
		protected override void RunClick(Menu _menu, int _slot)
		{
			InvItem item = GetItem(_slot);
			if (item == null)
			{
				return;
			}
			if (item == KickStarter.runtimeInventory.SelectedItem)
			{
				KickStarter.runtimeInventory.SetNull();
			}
			else
			{
				KickStarter.runtimeInventory.SelectItem(item);
			}
		}

		public override string GetLabel(int slot, int languageNumber)
		{
			InvItem item = GetItem(slot);
			return item != null ? item.GetLabel(languageNumber) : "";
		}

		public string GetHotspotLabelOverride(int slot, int languageNumber)
		{
			InvItem item = GetItem(slot);
			return item != null ? item.GetLabel(languageNumber) : "";
		}
	}

	public class MenuSavesList : MenuElement
	{
		public bool HideAutoSaves;
		public int eventSlot = -1;
		int offset;

		public int GetOffset() { return offset; }

		public void SetSelected(int slot)
		{
			eventSlot = slot;
		}

		protected override void RunClick(Menu _menu, int _slot)
		{
			// Only records the clicked slot in this stub. In Adventure Creator, a click on a saves
			// list saves or loads the game in that slot.
			eventSlot = _slot;
		}
	}
}
