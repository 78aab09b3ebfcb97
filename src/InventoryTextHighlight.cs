/*
 * Shows the label of the inventory slot named by this object, for controller highlighting. The
 * label is rebuilt when an item is selected or deselected or the box shifts, and hidden when the
 * Inventory menu turns off. Each update hides the text first. LateUpdate then re-enables it and
 * places it at the highlight, so a stale position is never drawn for a frame.
 */
using AC;
using UnityEngine;

public class InventoryTextHighlight : ControllerTextHighlight
{
	int slotNumber;
	MenuInventoryBox invBox;
	bool forceLabelWithoutCombineText;

	//fix a bug where the text would remain on screen (see LateUpdate)
	bool updateTextNextLateUpdate;

	TextGenerator textGenerator;

	public override void OnEnable()
	{
		AC.EventManager.OnMenuTurnOff += MenuTurnOff;
		AC.EventManager.OnInventorySelect += InventorySelected;
		AC.EventManager.OnInventoryDeselect += InventoryDeselected;
		AC.EventManager.OnMenuElementShift += InventoryShift;

		textGenerator = new TextGenerator();

		base.OnEnable();
	}

	public override void OnDisable()
	{
		AC.EventManager.OnMenuTurnOff -= MenuTurnOff;
		AC.EventManager.OnInventorySelect -= InventorySelected;
		AC.EventManager.OnInventoryDeselect -= InventoryDeselected;
		AC.EventManager.OnMenuElementShift -= InventoryShift;

		base.OnDisable();
	}

	public override void Start()
	{
		invBox = PlayerMenus.GetElementWithName("Inventory", "InventoryBox") as MenuInventoryBox;
		// The object name must be "btnSlot" followed by a number, counted from 1. For example,
		// "btnSlot3" gives slot 2. Any other suffix makes int.Parse throw.
		slotNumber = int.Parse(name.Remove(0, "btnSlot".Length)) - 1;

		base.Start();
	}

	void MenuTurnOff(Menu _menu, bool isInstant)
	{
		if (_menu.title == "Inventory")
		{
			Hide();
		}
	}

	void InventorySelected(InvItem selected)
	{
		UpdateHighlight();
	}

	void InventoryDeselected(InvItem deselected)
	{
		// On deselect, the plain item label is used instead of the hotspot override, which may
		// still include combine text. The flag is cleared straight after, so only this update uses
		// it.
		forceLabelWithoutCombineText = true;
		UpdateHighlight();
		forceLabelWithoutCombineText = false;
	}

	void InventoryShift(MenuElement _element, AC_ShiftInventory shifttype)
	{
		UpdateHighlight();
	}

	protected override void Show()
	{
		//don't show label if inventory was closed with it staying open, and we're just fading out
		if (!PlayerMenus.GetMenuWithName("Inventory").IsFadingOut())
		{
			base.Show();
		}
	}

	public override void UpdateHighlight()
	{
		Text.text = forceLabelWithoutCombineText
			? invBox.GetLabel(slotNumber, Options.GetLanguage())
			: invBox.GetHotspotLabelOverride(slotNumber, Options.GetLanguage());

		//first disable the text to prevent 1 frame showing
		Text.enabled = false;
		updateTextNextLateUpdate = true;
	}

	public void LateUpdate()
	{
		//reenable text and update position during LateUpdate
		if (updateTextNextLateUpdate)
		{
			Text.enabled = true;
			UpdateTextPosition();
		}
	}

	void UpdateTextPosition()
	{
		HotspotHighlight.UpdateTextPosition(Text, Highlight.position);
		updateTextNextLateUpdate = false;
	}
}
