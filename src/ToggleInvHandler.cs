/*
 * Lets a toggle button on a menu canvas act as a hotspot on the same object. A click on the
 * matching menu element runs the hotspot's use interaction. With a controller and a selected item,
 * that click runs the item's inventory interaction instead. Deselecting an item while the button
 * is highlighted also runs the inventory interaction. Handlers are added on enable and removed on
 * disable.
 */
using AC;
using UnityEngine;

public class ToggleInvHandler : MonoBehaviour
{
	private AC.Hotspot hComponent;

	private CustomToggle thisButton;

	public Canvas canvas;

	public bool AcceptsInventoryWhenUsingGamepad = true;
	private bool bCanDeselect;

	public void OnInventorySelect(InvItem invItem)
	{
		bCanDeselect = true;
	}

	public void OnInventoryDeselect(InvItem invItem)
	{
		// Only the first deselect after a select acts, and only over a highlighted button.
		if (bCanDeselect)
		{
			bCanDeselect = false;
			if (thisButton.isHighlighted)
			{
				RunInventoryInteraction(invItem);
				thisButton.isHighlighted = false;
			}
		}
	}

	private void RunInventoryInteraction(InvItem invItem)
	{
		// Falls back to the item's unhandled action list, then to the global unhandled hotspot.
		if (hComponent.HasInventoryInteraction(invItem))
			hComponent.RunInventoryInteraction(invItem);
		else
		{
			if (invItem.unhandledActionList)
				invItem.unhandledActionList.Interact();
			else
                _ = KickStarter.runtimeInventory.unhandledHotspot.Interact();
		}
	}

	public void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int buttonPressed)
	{
		// References are null after OnDisable; clicks from other menus, or on elements whose title
		// differs from the button name, are ignored.
		if (thisButton && hComponent && _menu == KickStarter.playerMenus.GetMenuWithCanvas(canvas))
		{
			if (_element.title != thisButton.name) { }
			else
			{
				// Nothing runs on a tick the input marks as ignored or during a cutscene.
				if (KickStarter.playerInput.bIgnoreMenuOneTick || KickStarter.stateHandler.gameState == GameState.Cutscene)
				{
				}
				else
				{
					if (AcceptsInventoryWhenUsingGamepad && KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController && KickStarter.runtimeInventory.SelectedItem != null)
						RunInventoryInteraction(KickStarter.runtimeInventory.SelectedItem);
					else
						hComponent.RunUseInteraction();
				}
			}
		}
	}

	private void OnEnable()
	{
		thisButton = GetComponent<CustomToggle>();
		hComponent = GetComponent<AC.Hotspot>();

		AC.EventManager.OnInventorySelect += OnInventorySelect;
		AC.EventManager.OnInventoryDeselect += OnInventoryDeselect;
		AC.EventManager.OnMenuElementClick += OnMenuElementClick;
	}

	private void OnDisable()
	{
		thisButton = null;
		hComponent = null;

		AC.EventManager.OnInventorySelect -= OnInventorySelect;
		AC.EventManager.OnInventoryDeselect -= OnInventoryDeselect;
		AC.EventManager.OnMenuElementClick -= OnMenuElementClick;
	}
}
