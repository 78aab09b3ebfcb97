using UnityEngine;
using AC;

/// <summary>
/// Helper for making menus in Adventure Creator close itself with the controller
/// </summary>
public class MenuCloseControllerInput : MonoBehaviour
{
    public CallAL InsteadOfMenuClose;
    void OnEnable()
    {
        // Tells the exit-arrow handler that another menu is on top, so both do not react to the
        // same cancel press.
        ExitArrowControllerInput.OtherMenuAbove = true;
    }

    void OnDisable()
    {
        ExitArrowControllerInput.OtherMenuAbove = false;
    }

    void Update()
    {
        // Disabling triggering while in the InventoryBox is actually very important - otherwise the inventory closes on pressing Talk/Examine/Combine
        if (KickStarter.playerInput.InputGetButtonDown("UICancel") && KickStarter.stateHandler.gameState == GameState.Normal && !KickStarter.runtimeInventory.HasControllerSelectedInventory)
        {
            // An assigned action list replaces the default close, letting a menu run its own close
            // logic.
            if (InsteadOfMenuClose != null)
            {
                InsteadOfMenuClose.Call("Controller close");
            }
            else
            {
                KickStarter.playerMenus.GetMenuWithCanvas(GetComponentInParent<Canvas>()).TurnOff();
            }
        }
    }
}
