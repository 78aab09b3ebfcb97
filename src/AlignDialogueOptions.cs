/*
 * When the game enters the dialogue-options state, this styles each option button's VOText for the
 * device size and then gives every button the same width. A first pass lets each ContentSizeFitter
 * size its button to its preferred width and records the widest. A second pass turns fitting off
 * and applies that width, capped at 200, to all buttons. The handler is subscribed only while the
 * component is enabled, and it reruns when the input method changes.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class AlignDialogueOptions : MonoBehaviour
{

    public Button[] lButtons = new Button[6];
    public Font regularFont;
    public Font bigFont;

	public void OnEnterGameState(GameState gameState)
	{
        if (gameState == GameState.DialogOptions)
        {
            var maxWidth = 0F;
			foreach (var button in lButtons)
            {
                var vOText = button.GetComponent<VOText>();
                if (vOText != null)
                {
                    if (Utility.IsDevicePhoneSize)
                    {
                        vOText.font = bigFont;
                        vOText.Prefix = "■ ";
                    }
                    else
                    {
                        vOText.font = regularFont;
                        vOText.Prefix = "◆ ";
                    }
                }

                // set size to preferred
                var rect = button.GetComponent<RectTransform>();
                button.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize; // set to preferred
                // Forcing the update makes rect.rect.width show the preferred size in this same
                // frame, before it is measured below.
                rect.ForceUpdateRectTransforms(); // update visuals

                if (rect.rect.width > maxWidth)
                {
                    maxWidth = rect.rect.width;
                }
            }

            // Example: widths of 150, 240 and 180 give a maximum of 240, which is capped to 200,
            // so every button becomes 200 wide.
            if (maxWidth > 200)
            {
                maxWidth = 200;
            }


            foreach (var button in lButtons)
            {
                var rect = button.GetComponent<RectTransform>();
                // Fitting is switched off first so that the fitter does not drive the width and
                // replace the shared value set on the next line.
                button.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained; // set to unconstrained
                rect.sizeDelta = new Vector2(maxWidth, rect.sizeDelta.y); // update to new value
                rect.ForceUpdateRectTransforms(); // update visuals
            }
        }
    }

    /// <summary>
    /// This reuses the current game state, so the layout is redone only while dialogue options are
    /// showing.
    /// </summary>
    private void OnInputChanged(InputMethod newMethod) => OnEnterGameState(KickStarter.stateHandler.gameState);

    private void OnEnable()
    {
        EventManager.OnEnterGameState += OnEnterGameState;
        RewiredInputListener.InputMethodChanged += OnInputChanged;
    }

    private void OnDisable()
    {
        EventManager.OnEnterGameState -= OnEnterGameState;
        RewiredInputListener.InputMethodChanged -= OnInputChanged;
    }
}
