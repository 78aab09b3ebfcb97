/*
 * Input field that opens a "VirtualKeyboard" menu targeting itself, either when it is selected on
 * a touch screen or when InteractionA is pressed while it is selected under keyboard or controller
 * input in normal or paused play. While the keyboard is shown, the inventory is disabled and the
 * exit arrow override is set; the menu turn-off event undoes both and raises
 * VirtualKeyboardClosed. Highlights are blocked while the field is selected.
 */
using System;
using System.Collections;
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomInputField : InputField
{
    public bool IsShowingVirtualKeyboard { get; private set; }

    public System.Action VirtualKeyboardClosed;

    protected override void OnEnable()
    {
        // Subscribed only while enabled, so disabled fields ignore menu closures.
        EventManager.OnMenuTurnOff += MenuTurnedOff;
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        EventManager.OnMenuTurnOff -= MenuTurnedOff;
        // Clears the highlight block too, in case the field is disabled while still selected.
        KickStarter.playerInput.ShouldBlockHighlights = false;
        base.OnDisable();
    }

    public void Update()
    {
        if (!Application.isPlaying || !KickStarter.playerMenus.IsEventSystemSelectingObject(gameObject))
        {
            return;
        }

        if (KickStarter.stateHandler.gameState == GameState.Normal || KickStarter.stateHandler.gameState == GameState.Paused)
        {
            if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController && KickStarter.playerInput.InputGetButtonDown("InteractionA"))
            {
                StartCoroutine(ShowVirtualKeyboard());
            }
        }
    }

    public IEnumerator ShowVirtualKeyboard()
    {
        Menu virtualKeyboardMenu = PlayerMenus.GetMenuWithName("VirtualKeyboard");
        // Does nothing if the keyboard menu is already open, so repeated presses don't reopen it.
        if (!virtualKeyboardMenu.IsOn())
        {
            ToggleInv.DisableInventory();
            Select();
            yield return null;
            // One frame after selecting, the caret is placed after the last character of the
            // existing text.
            caretPosition = text.Length;
            // Give virtual keyboard this input field as a target to write to
            virtualKeyboardMenu.RuntimeCanvas.GetComponentInChildren<VirtualKeyboardSwitcher>(true).SetInputTarget(this);
            virtualKeyboardMenu.TurnOn(true);
            IsShowingVirtualKeyboard = true;
            PlayerMenus.overrideExitArrow = true;
        }
    }

    public override void OnSelect(BaseEventData eventData)
    {
        KickStarter.playerInput.ShouldBlockHighlights = true;
        if (KickStarter.settingsManager.inputMethod == InputMethod.TouchScreen)
        {
            StartCoroutine(ShowVirtualKeyboard());
        }

        base.OnSelect(eventData);
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        KickStarter.playerInput.ShouldBlockHighlights = false;
        base.OnDeselect(eventData);
    }

    protected override void LateUpdate()
    {
        // The base per-frame input handling only runs under mouse and keyboard input; otherwise
        // text arrives through the virtual keyboard.
        if (KickStarter.settingsManager.inputMethod == InputMethod.MouseAndKeyboard)
        {
            base.LateUpdate();
        }
    }

    private void MenuTurnedOff(Menu _menu, bool isinstant)
    {
        // Every enabled field receives each menu closure, so this filters by title, and all of
        // them reset, not only the one that opened the keyboard.
        if (_menu.title == "VirtualKeyboard")
        {
            ToggleInv.EnableInventory();
            IsShowingVirtualKeyboard = false;
            PlayerMenus.overrideExitArrow = false;
            VirtualKeyboardClosed?.Invoke();
        }
    }

    public override Selectable FindSelectableOnUp()
    {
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
}
