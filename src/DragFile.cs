/*
 * Shows a custom drag visual that follows the cursor while an inventory item with
 * useCustomDragVisuals is selected. A copy of DragTemplate is created when dragging starts and
 * given the item's texture as a sprite and its label. It is moved to the rounded cursor position
 * each frame and destroyed when dragging ends.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class DragFile : MonoBehaviour
{
    public GameObject DragTemplate;
    private bool previouslyDragging;
    private Vector3 CursorPosition => UnityUICursor.GetCursorRect().localPosition.RoundComponents();
    private GameObject drag;

    public void Update()
    {
        // While paused nothing updates, so previouslyDragging keeps its value until play resumes.
        if (KickStarter.stateHandler.gameState == GameState.Paused)
            return;
        bool dragging = KickStarter.playerInput.IsInvItemActive();
        InvItem item = KickStarter.runtimeInventory.SelectedItem;

        if (!previouslyDragging && dragging && item.useCustomDragVisuals)
        {
            drag = Instantiate(DragTemplate, transform);
            // The sprite covers the whole texture, with its pivot at the center.
            drag.GetComponent<Image>().sprite = Sprite.Create(item.tex as Texture2D, new Rect(0f, 0f, item.tex.width, item.tex.height), new Vector2(0.5f, 0.5f));
            drag.GetComponentInChildren<Text>().text = item.GetLabel(Options.GetLanguage());
        }
        else if (previouslyDragging && !dragging)
        {
            Destroy(drag);
        }

        if (dragging && drag != null)
        {
            drag.transform.localPosition = CursorPosition;
        }

        previouslyDragging = dragging;
    }
}
