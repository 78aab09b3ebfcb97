/*
 * Button that also tints its label Text with the ColorBlock colour of each selection state. It
 * shows a selection arrow while selected with keyboard or controller. On touch screens it keeps
 * the label at the normal colour and rewrites its own colours and sprites so no highlighted or
 * pressed look appears.
 */
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LabelButton : Button
{

    private Text text;
    private SelectionArrowPlacement selectionArrowPlacement;

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        base.DoStateTransition(state, instant);

        if (KickStarter.stateHandler != null && KickStarter.stateHandler.gameState == GameState.Cutscene && KickStarter.stateHandler.gameState == GameState.Paused) state = SelectionState.Normal;
        // Without a label the method returns here, so the arrow is never shown or hidden either.
        if (text == null)
        {
            return;
        }

        if (KickStarter.settingsManager.inputMethod == InputMethod.TouchScreen)
        {
            text.color = colors.normalColor;
            // The highlighted and pressed colours are overwritten on the component itself. Nothing
            // here restores them if the input method later changes.
            ColorBlock colourBlock = colors;
            colourBlock.highlightedColor = colourBlock.pressedColor = colourBlock.normalColor;
            colors = colourBlock;

            if (transition == Transition.SpriteSwap)
            {
                SpriteState spriteState = this.spriteState;
                // Only the pressed and highlighted sprites are cleared; the selected and disabled
                // sprites are kept.
                spriteState.pressedSprite = null;
                spriteState.highlightedSprite = null;
                this.spriteState = spriteState;
            }
        }
        else
        {
            switch (state)
            {
                case SelectionState.Normal:
                default:
                    text.color = colors.normalColor;
                    break;
                case SelectionState.Highlighted:
                    text.color = colors.highlightedColor;
                    break;
                case SelectionState.Pressed:
                    text.color = colors.pressedColor;
                    break;
                case SelectionState.Selected:
                    text.color = colors.selectedColor;
                    break;
                case SelectionState.Disabled:
                    text.color = colors.disabledColor;
                    break;
            }
        }

        

        if (selectionArrowPlacement != null)
        {
            if (state == SelectionState.Selected && KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
            {
                selectionArrowPlacement.Show();
            }
            else
            {
                selectionArrowPlacement.Hide();
            }
        }
    }

    protected override void OnEnable()
    {
        // Falls back to the first Text among the children when this object has none.
        text = GetComponent<Text>();
        if (!text) text = GetComponentInChildren<Text>();

        selectionArrowPlacement = GetComponentInChildren<SelectionArrowPlacement>();
        if (selectionArrowPlacement != null)
        {
            selectionArrowPlacement.SetColor(this.colors.selectedColor);
        }
        // The label and arrow are looked up before base.OnEnable, so any state transition it
        // triggers can already tint them.
        base.OnEnable();
    }
}
