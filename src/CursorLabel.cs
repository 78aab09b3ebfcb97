/*
 * Forces off the menu on the given canvas whenever the drag state switches to inventory dragging.
 */
using AC;
using UnityEngine;

public class CursorLabel : MonoBehaviour
{
    public Canvas canvas;

    private DragState LastDragState;

    private void Update()
    {
        DragState current = KickStarter.playerInput.GetDragState();
        // Acting only on changes leaves the menu free to reopen mid-drag.
        if (LastDragState != current)
        {
            LastDragState = current;
            if (current == DragState.Inventory)
            {
                KickStarter.playerMenus.GetMenuWithCanvas(canvas).ForceOff();
            }
        }
    }
}
