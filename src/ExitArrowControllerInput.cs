/*
 * Lets the UICancel button press the ArrowIcon button in the menu owning this canvas, and sets
 * that button's transition to sprite swap for mouse and keyboard and to none for any other input
 * method.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class ExitArrowControllerInput : MonoBehaviour
{
    public static bool OtherMenuAbove = false;

    void Update() {
        // Every guard must hold: no menu flagged above, no exit-arrow override, normal game state,
        // no controller-selected inventory, and the Demo menu hidden.
        if (
            !OtherMenuAbove &&
            KickStarter.playerInput.InputGetButtonDown("UICancel") &&
            !PlayerMenus.overrideExitArrow &&
            KickStarter.stateHandler.gameState == GameState.Normal &&
            !KickStarter.runtimeInventory.HasControllerSelectedInventory &&
            !PlayerMenus.GetMenuWithName("Demo").IsVisible()
        ) {
            MenuButton element = KickStarter.playerMenus.GetMenuWithCanvas(GetComponent<Canvas>()).GetElementWithName("ArrowIcon") as MenuButton;
            element.uiButton.PressButton();
        }
    }

    public void OnInputChanged(InputMethod method)
    {
        Menu menu = PlayerMenus.GetMenuWithName("ReturnArrow");
        if (menu)
        {
            MenuButton button = menu.GetElementWithName("ArrowIcon") as MenuButton;
            if (button && button.uiButton)
            {
                button.uiButton.transition = method == InputMethod.MouseAndKeyboard ? Selectable.Transition.SpriteSwap : Selectable.Transition.None;
            }
        }
    }

    void OnEnable()
    {
        RewiredInputListener.InputMethodChanged += OnInputChanged;
        // Applies the current method now rather than waiting for the event.
        OnInputChanged(KickStarter.settingsManager.inputMethod);
    }

    void OnDisable()
    {
        RewiredInputListener.InputMethodChanged -= OnInputChanged;
    }

}
