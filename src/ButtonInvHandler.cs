/*
 * Makes a custom UI button act as a hotspot, using the Hotspot and CustomButton components cached
 * from the same object on enable. A click on the matching element of the menu built from `canvas`
 * runs the held item's inventory interaction when keyboard or controller input is used. Otherwise
 * it runs the hotspot's use interaction. An item that is selected and then deselected while the
 * button is highlighted also runs its inventory interaction.
 */
using UnityEngine;
using AC;

public class ButtonInvHandler : MonoBehaviour
{
	private Hotspot hComponent;
	private CustomButton thisButton;

	public Canvas canvas;
	public bool AcceptsInventoryWhenUsingGamepad = true;

	/// <summary>
	/// Set by OnInventorySelect, so a deselect only acts after a select has been seen; the first
	/// deselect clears it.
	/// </summary>
	bool bCanDeselect;

	public void OnInventorySelect(InvItem invItem)
	{
		bCanDeselect = true;
	}
	
	public void OnInventoryDeselect(InvItem invItem)
	{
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

	/// <summary>
	/// Falls back in order: the hotspot's own interaction for this item, then the item's unhandled
	/// list, then the global unhandled hotspot.
	/// </summary>
	void RunInventoryInteraction(InvItem invItem)
	{
		if (hComponent.HasInventoryInteraction(invItem))
		{
			hComponent.RunInventoryInteraction(invItem);
		}
		else if (invItem.unhandledActionList)
		{
			invItem.unhandledActionList.Interact();
		}
		else
		{
			KickStarter.runtimeInventory.unhandledHotspot.Interact();
		}
	}

	public void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int buttonPressed)
	{
		// The click is ignored when either component is missing, when it comes from another menu
		// or element, while input is being ignored for a tick, or during a cutscene.
		if (thisButton && hComponent && _menu == KickStarter.playerMenus.GetMenuWithCanvas(canvas) && _element.title == thisButton.name && !KickStarter.playerInput.bIgnoreMenuOneTick && KickStarter.stateHandler.gameState != GameState.Cutscene)
		{
			if (AcceptsInventoryWhenUsingGamepad && KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController && KickStarter.runtimeInventory.SelectedItem != null)
			{
				RunInventoryInteraction(KickStarter.runtimeInventory.SelectedItem);
			}
			else
			{
				hComponent.RunUseInteraction(-1);
			}
		}
	}

	private void OnEnable()
	{
		thisButton = GetComponent<CustomButton>();
		hComponent = GetComponent<Hotspot>();
		EventManager.OnInventorySelect += OnInventorySelect;
		EventManager.OnInventoryDeselect += OnInventoryDeselect;
		EventManager.OnMenuElementClick += OnMenuElementClick;
	}

	private void OnDisable()
	{
		thisButton = null;
		hComponent = null;
		EventManager.OnInventorySelect -= OnInventorySelect;
		EventManager.OnInventoryDeselect -= OnInventoryDeselect;
		EventManager.OnMenuElementClick -= OnMenuElementClick;
	}
}
