/*
 * Button that records pointer hover, tints Text targets itself, and mirrors keyboard or controller
 * selection onto a Hotspot on the same object. During a cutscene, a switch to Disabled is held
 * back and applied by Update once the cutscene ends, unless it is the first transition after
 * enabling. When an ActionList is assigned, each move event also runs it with the move direction.
 */
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomButton : Button, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
	public bool isHighlighted;

	private SelectionState lastState;

	private bool justWasEnabled;

	public ActionListAsset alNavigation;

	private bool checkStateAfterCutscene;

	public override void OnPointerEnter(PointerEventData eventData)
	{
		isHighlighted = true;
		base.OnPointerEnter(eventData);
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		isHighlighted = false;
		base.OnPointerExit(eventData);
	}

	protected override void OnEnable()
	{
		// Lets the first state transition after enabling apply even during a cutscene.
		justWasEnabled = true;
		base.OnEnable();
	}

	public void Update()
	{
		// Applies the deferred Disabled look only if the button is still not interactable once the
		// cutscene is over.
		if (checkStateAfterCutscene && !base.interactable && KickStarter.stateHandler.gameState != GameState.Cutscene)
		{
			DoStateTransition(SelectionState.Disabled, instant: false);
			checkStateAfterCutscene = false;
		}
	}

	protected override void DoStateTransition(SelectionState state, bool instant)
	{
		if (!Application.isPlaying)
		{
			return;
		}
		// After being Disabled, a Normal request while the event system still has this object
		// selected is shown as Selected instead.
		if (IsIncorrectNormalState(state))
		{
			state = SelectionState.Selected;
		}
		if (state == SelectionState.Disabled && KickStarter.stateHandler.gameState == GameState.Cutscene && !justWasEnabled)
		{
			checkStateAfterCutscene = true;
			return;
		}
		justWasEnabled = false;
		// Text targets are tinted through DoTextTint; every other case keeps the base transition.
		if (targetGraphic && transition == Transition.ColorTint && targetGraphic is Text)
		{
			DoTextTint(state, instant);
		}
		else
		{
			base.DoStateTransition(state, instant);
		}
		Hotspot hotspot = GetComponent<Hotspot>();
		if (hotspot && KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
		{
			// The hotspot is only selected outside cutscenes; any other state or a cutscene
			// deselects it.
			if (state == SelectionState.Selected && KickStarter.stateHandler.gameState != GameState.Cutscene)
			{
				hotspot.Select();
			}
			else
			{
				hotspot.Deselect();
			}
		}
		lastState = state;
	}

	private bool IsIncorrectNormalState(SelectionState state)
	{
		if (Application.isPlaying && lastState == SelectionState.Disabled && state == SelectionState.Normal)
		{
			return KickStarter.playerMenus.IsEventSystemSelectingObject(base.gameObject);
		}
		return false;
	}

	private void DoTextTint(SelectionState state, bool instant)
	{
		Color targetColor = default(Color);
		switch (state)
		{
			case SelectionState.Normal:
				targetColor = colors.normalColor;
				break;
			case SelectionState.Highlighted:
				targetColor = colors.highlightedColor;
				break;
			case SelectionState.Selected:
				targetColor = colors.selectedColor;
				break;
			case SelectionState.Pressed:
				targetColor = colors.pressedColor;
				break;
			case SelectionState.Disabled:
				targetColor = colors.disabledColor;
				break;
		}
		if (base.gameObject.activeInHierarchy && transition == Transition.ColorTint)
		{
			// The colour is the state's colour times the colour multiplier, and an instant
			// transition uses a zero fade.
			ColorTween(targetGraphic as Text, targetColor * colors.colorMultiplier, instant);
		}
	}

	private void ColorTween(Text text, Color targetColor, bool instant)
	{
		text.CrossFadeColor(targetColor, instant ? 0f : colors.fadeDuration, ignoreTimeScale: true, useAlpha: true);
	}

	public override Selectable FindSelectableOnUp()
	{
		// Both the explicit navigation target and the automatic one are passed to
		// GetNavInteractable, whose result is returned.
		return this.GetNavInteractable(base.navigation.selectOnUp, FindSelectable(Vector3.up));
	}

	public override Selectable FindSelectableOnDown()
	{
		return this.GetNavInteractable(base.navigation.selectOnDown, FindSelectable(Vector3.down));
	}

	public override Selectable FindSelectableOnLeft()
	{
		return this.GetNavInteractable(base.navigation.selectOnLeft, FindSelectable(Vector3.left));
	}

	public override Selectable FindSelectableOnRight()
	{
		return this.GetNavInteractable(base.navigation.selectOnRight, FindSelectable(Vector3.right));
	}

	/// <summary>
	/// Virtual so subclasses can change the automatic lookup used by all four directions.
	/// </summary>
	protected virtual Selectable FindSelectable(Vector3 dir)
	{
		return base.FindSelectable(dir);
	}

	public override void OnMove(AxisEventData eventData)
	{
		if (alNavigation && eventData.moveDir != MoveDirection.None)
		{
			if (alNavigation.parameters.Count > 0 && alNavigation.parameters[0].IsIntegerBased())
			{
				// The move direction is written as its enum integer into the first parameter, but
				// only when that parameter is integer based.
				alNavigation.parameters[0].intValue = (int)eventData.moveDir;
			}
			alNavigation.Interact();
		}
		// Normal navigation still runs after the ActionList.
		base.OnMove(eventData);
	}
}
