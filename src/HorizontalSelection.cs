/*
 * Base for a selector that cycles through a list of options. While enabled, it listens for menu
 * element clicks; a click on the "next" or "previous" button steps the index by one and wraps it
 * around. The subclass's parameterless SetSelection then applies the result. Left and right
 * navigation moves press those same buttons, and other directions keep the normal Selectable
 * handling.
 */
using AC;
using Rewired.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class HorizontalSelection : Selectable
{
	protected MenuButton next;
	protected MenuButton previous;
	protected int selectionIndex;
	protected int selectionCount;

	protected abstract void SetSelection();

	protected override void OnEnable()
	{
		base.OnEnable();
		EventManager.OnMenuElementClick += OnClick;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		EventManager.OnMenuElementClick -= OnClick;
	}

	protected void SetSelection(int newIndex)
	{
		// Wraps in both directions, so selectionCount must be above zero. For example, with 3
		// options, stepping back from 0 gives (-1 + 3) % 3 = 2, and stepping forward from 2 gives
		// 5 % 3 = 2... (3 + 3) % 3 = 0.
		selectionIndex = ((newIndex + selectionCount) % selectionCount);
		SetSelection();
	}

	protected virtual void OnClick(Menu _menu, MenuElement _element, int _slot, int buttonpressed)
	{
		if (_element == next)
		{
			SetSelection(selectionIndex + 1);
		}
		else if (_element == previous)
		{
			SetSelection(selectionIndex - 1);
		}
	}

	public override void OnMove(AxisEventData eventData)
	{
		if (eventData.moveDir == MoveDirection.Right)
		{
			PressButton(next);
		}
		else if (eventData.moveDir == MoveDirection.Left)
		{
			PressButton(previous);
		}
		else
			base.OnMove(eventData);
	}

	public static void PressButton(MenuButton menuButton)
	{
		menuButton.uiButton.PressButton();
	}
}
