/*
 * Inventory slot button. Colour tinting and a visible selected state are shown only for
 * KeyboardOrController input. Moving left or right past the last active slot shifts the inventory
 * box and refocuses it. References to the menu, its inventory box and its ShiftLeft and ShiftRight
 * buttons are looked up by name in Start. They are used only during navigation.
 */
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryButton : Button
{
	Menu inventoryMenu;
	MenuInventoryBox inventoryBox;
	MenuButton shiftLeft;
	MenuButton shiftRight;
	CanvasRenderer canvasRenderer;

	void OnInputChanged(InputMethod newMethod)
	{
		transition = (newMethod == InputMethod.KeyboardOrController) ? Transition.ColorTint : Transition.None;
		if (newMethod != InputMethod.KeyboardOrController)
		{
			// Without tinting, alpha is reset to the normal colour's alpha so that no leftover
			// highlight fade remains.
			if (canvasRenderer)
			{
				canvasRenderer.SetAlpha(colors.normalColor.a);
			}

			transition = Transition.None;
		}
		else
		{
			transition = Transition.ColorTint;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		RewiredInputListener.InputMethodChanged += OnInputChanged;
		if (KickStarter.settingsManager)
		{
			OnInputChanged(KickStarter.settingsManager.inputMethod);
		}

		if (!canvasRenderer)
		{
			canvasRenderer = GetComponent<CanvasRenderer>();
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		RewiredInputListener.InputMethodChanged -= OnInputChanged;
	}

	protected override void Start()
	{
		base.Start();

		// Start also runs in the editor, where menus are unavailable.
		if (!Application.isPlaying)
		{
			return;
		}

		inventoryMenu = PlayerMenus.GetMenuWithName("Inventory");
		inventoryBox = inventoryMenu.GetElementWithName("InventoryBox") as MenuInventoryBox;
		shiftLeft = inventoryMenu.GetElementWithName("ShiftLeft") as MenuButton;
		shiftRight = inventoryMenu.GetElementWithName("ShiftRight") as MenuButton;
	}

	protected override void DoStateTransition(SelectionState state, bool instant)
	{
		// For mouse or touch input, a focused slot is drawn as Normal so it does not look
		// selected.
		if (state == SelectionState.Selected && KickStarter.settingsManager.inputMethod != InputMethod.KeyboardOrController)
		{
			state = SelectionState.Normal;
		}

		base.DoStateTransition(state, instant);
	}

	public override void OnMove(AxisEventData eventData)
	{
		bool shifted = false;
		// Only a move with no active neighbour on that side shifts. Moving left shifts back and
		// focuses the last slot, for example slot 5 when there are 6 slots. Moving right shifts
		// forward and focuses slot 0.
		if (eventData.moveDir == MoveDirection.Left && !IsSelectableActive(FindSelectableOnLeft()))
		{
			if (CanShift(AC_ShiftInventory.ShiftPrevious))
			{
				PressButton(shiftLeft, inventoryBox.GetNumSlots() - 1);
			}

			// The move is consumed even when no shift is possible, so focus never leaves the box
			// sideways.
			shifted = true;
		}
		else if (eventData.moveDir == MoveDirection.Right && !IsSelectableActive(FindSelectableOnRight()))
		{
			if (CanShift(AC_ShiftInventory.ShiftNext))
			{
				PressButton(shiftRight, 0);
			}

			shifted = true;
		}

		if (!shifted)
		{
			base.OnMove(eventData);
		}
	}

	bool CanShift(AC_ShiftInventory shift)
	{
		return inventoryBox.CanBeShifted(shift);
	}

	/// <summary>
	/// A neighbour whose Image is not a raycast target counts as inactive. The neighbour must have
	/// an Image component.
	/// </summary>
	static bool IsSelectableActive(Selectable selectable)
	{
		return selectable != null &&
			selectable.GetComponent<Image>().raycastTarget;
	}

	void PressButton(MenuButton menuButton, int focusSlot)
	{
		menuButton.ProcessClick(inventoryMenu, 0, MouseState.Normal);
		inventoryMenu.Select("InventoryBox", focusSlot);
	}
}
