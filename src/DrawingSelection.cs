/*
 * Runs a puzzle where the player picks drawings in order from the "DrawingSelection" menu. Each
 * click on a button titled with "Drawing" hides that button, appends the rest of its title to the
 * "DrawingSelection" string variable, closes the menu and plays a cutscene. ShowOptions shows the
 * portraits again while fewer than five characters are stored. Otherwise it runs Success on a
 * match with CorrectCombo, or resets everything and runs Failure.
 */
using UnityEngine;
using AC;

public class DrawingSelection : MonoBehaviour
{
    public ActionListAsset[] lCutscenes;
    public string CorrectCombo;
    public ActionListAsset Failure;
    public ActionListAsset Success;
    public Char Nathan;
    public void ShowPortraits()
    {

        Menu PortraitMenu = PlayerMenus.GetMenuWithName("Portraits");
        // The Portraits controller comes from the menu's runtime canvas; with no menu or canvas,
        // nothing is shown.
        Portraits PortraitMenuController = (PortraitMenu && PortraitMenu.RuntimeCanvas) ? PortraitMenu.RuntimeCanvas.gameObject.GetComponent<Portraits>() : null;

        if(PortraitMenuController != null)
        {
            KickStarter.player.ClearExpression();
            PortraitMenuController.SetLeftPortrait(KickStarter.player.portraitIcon);

            if (Nathan != null)
            {
                Nathan.ClearExpression();
                PortraitMenuController.SetRightPortrait(Nathan.GetPortrait());
            }

            PortraitMenuController.ShowPortraits();
        }
        
    }

    public void ShowOptions()
    {
        Menu DrawingSelectionMenu = PlayerMenus.GetMenuWithName("DrawingSelection");
        GVar DrawingSelectionState = GlobalVariables.GetVariable("DrawingSelection");

        // Five characters mean five picks when each title ends in one digit; for example,
        // "Drawing3" adds "3".
        if (DrawingSelectionState.TextValue.Length < 5)
        {
            ShowPortraits();
            return;
        }

        DrawingSelectionMenu.TurnOff(false);

        if (DrawingSelectionState.TextValue == CorrectCombo)
        {
            Success.Interact();
        }
        else
        {
            // The string is cleared and every button is shown and made interactable again, so the
            // sequence can start over.
            DrawingSelectionState.SetStringValue("");
            foreach (MenuElement menuElement in DrawingSelectionMenu.elements)
            {
                MenuButton menuButton = menuElement as MenuButton;
                if (menuButton)
                {
                    menuButton.IsVisible = true;
                    menuButton.SetUIInteractableState(true);
                }
            }

            Failure.Interact();
        }
    }


    public void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int buttonPressed)
    {
        if (_menu.title == "DrawingSelection")
        {
            if (_element.title.Contains("Drawing"))
            {
                MenuButton mb = _element as MenuButton;
                if (mb != null)
                {
                    mb.IsVisible = false;
                    mb.SetUIInteractableState(false);
                }
                GVar DrawingSelectionState = GlobalVariables.GetVariable("DrawingSelection");
                string buttonNumber = _element.title.Replace("Drawing", "");
                DrawingSelectionState.SetStringValue(DrawingSelectionState.TextValue + buttonNumber);
                _menu.TurnOff();
                // "Drawing2" maps to lCutscenes[0] and "Drawing6" to lCutscenes[4]; other numbers
                // play nothing. A non-numeric remainder makes int.Parse throw after the text is
                // already appended.
                int DrawingIndex = int.Parse(buttonNumber) - 2;
                if (DrawingIndex >= 0 && DrawingIndex <=4) lCutscenes[DrawingIndex].Interact();
            }
        }
    }

    private void OnEnable()
    {
        EventManager.OnMenuElementClick += new EventManager.Delegate_OnMenuElementClick(OnMenuElementClick);
    }

    private void OnDisable()
    {
        EventManager.OnMenuElementClick -= new EventManager.Delegate_OnMenuElementClick(OnMenuElementClick);
    }
}
