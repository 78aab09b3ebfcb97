/*
 * Turns left and right navigation into presses of two named buttons of the ComputerDesktop menu.
 * It also saves the RootName element as last clicked each time this gains selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NetworkSettingSelection : Selectable
{
	public string RootName;
	public string LeftButtonName;
	public string RightButtonName;

	/// <summary>
	/// Each stays null if the named element is missing or is not a MenuButton, because of the as
	/// casts.
	/// </summary>
	protected AC.MenuButton next;
	protected AC.MenuButton previous;

	private AC.Menu menu;

	protected override void Awake() {
		base.Awake();
        // Selectable also runs Awake in edit mode. The menu lookup happens only in play mode, so
        // next and previous stay null in the editor.
        if (!Application.isPlaying) {
            return;
        }

		menu = AC.PlayerMenus.GetMenuWithName("ComputerDesktop");

		next = menu.GetElementWithName(RightButtonName) as AC.MenuButton;
		previous = menu.GetElementWithName(LeftButtonName) as AC.MenuButton;
	}

    public override void OnMove(AxisEventData eventData) {
        if (eventData.moveDir == MoveDirection.Right) {
            HorizontalSelection.PressButton(next);
        }
        else if (eventData.moveDir == MoveDirection.Left) {
            HorizontalSelection.PressButton(previous);
        }
        else {
            base.OnMove(eventData);
        }
    }

    public override void OnSelect(BaseEventData eventData)
    {
        menu
            .GetElementWithName(RootName)
            .SaveLastClicked(menu, 0);

        base.OnSelect(eventData);
    }
}
