/*
 * Turns a gamepad axis into page flips on the menu that owns the parent canvas. Outside pause it
 * reads "UIPageFlip" each frame, plus "UIHorizontal" unless useOnlyBumpers is set. On crossing the
 * deadzone it clicks either the fixed left or right button, or the previous or next name in
 * buttonList.
 */
using UnityEngine;
using AC;

public class GamepadPageFlip : MonoBehaviour
{
    public enum PageFlipMethod { LeftRight, IterateList }

    public string menuName;

    public PageFlipMethod flipMethod;

    public string leftButtonName;
    public string rightButtonName;
    public bool useOnlyBumpers;

    public string[] buttonList;
    private int buttonIndex;

    private Menu menu;
    private bool waitForReturn;

    public bool goToFirstOnFirstInput = false;
    private bool justOpened;

    private readonly float deadzone = 0.3f;

    public void Start()
    {
        menu = KickStarter.playerMenus.GetMenuWithCanvas(GetComponentInParent<Canvas>());
    }

    public void OnEnable()
    {
        buttonIndex = 0;
        justOpened = true;
    }

    void Update()
    {
        if (KickStarter.stateHandler.gameState == GameState.Paused)
            return;

        float input = KickStarter.playerInput.InputGetAxis("UIPageFlip");
        if (!useOnlyBumpers)
            input += KickStarter.playerInput.InputGetAxis("UIHorizontal");

        // A flip fires once per push: after input of 0.8 flips right, nothing more happens until
        // the absolute input drops to 0.3 or less. The axes are summed, so 0.2 on each gives 0.4
        // and flips.
        if (waitForReturn)
            waitForReturn = Mathf.Abs(input) > deadzone;
        else if (input > deadzone)
        {
            RightFlip();
            waitForReturn = true;
        }
        else if (input < -deadzone)
        {
            LeftFlip();
            waitForReturn = true;
        }
    }

    private void LeftFlip()
    {
        MenuElement leftButton;
        if(flipMethod == PageFlipMethod.LeftRight)
            leftButton = menu.GetElementWithName(leftButtonName);
        else
            leftButton = menu.GetElementWithName(GetButtonName(-1));

        if (leftButton.IsVisible && leftButton.IsNavigateable)
        {
            leftButton.dontSaveLastClickedOnNextClick = true;
            leftButton.ProcessClick(menu, 0, MouseState.SingleClick);
            KickStarter.playerMenus.FindFirstSelectedElement();
        }
    }

    private void RightFlip()
    {
        MenuElement rightButton;
        if (flipMethod == PageFlipMethod.LeftRight)
            rightButton = menu.GetElementWithName(rightButtonName);
        else
            rightButton = menu.GetElementWithName(GetButtonName(1));

        if (rightButton.IsVisible && rightButton.IsNavigateable)
        {
            rightButton.dontSaveLastClickedOnNextClick = true;
            rightButton.ProcessClick(menu, 0, MouseState.SingleClick);
            KickStarter.playerMenus.FindFirstSelectedElement();
        }
    }

    private string GetButtonName(int indexChange)
    {
        // The first list flip after enabling goes to buttonList[0] in either direction, without
        // moving buttonIndex.
        if(justOpened && goToFirstOnFirstInput)
        {
            justOpened = false;
            return buttonList[0];
        }

        // Adding the length keeps the operand non-negative: with four buttons, index 0 going left
        // gives 3 and index 3 going right gives 0. An empty list makes the modulo throw.
        buttonIndex = (buttonIndex + buttonList.Length + indexChange) % buttonList.Length;
        return buttonList[buttonIndex];
    }

    /// <summary>
    /// Sets the index for IterateList to work correctly.
    /// </summary>
    public void SetIndexFromButtonLabel(string buttonLabel)
    {
        // An unknown label gives -1; with four buttons, the next right flip then lands on 0 and
        // the next left flip on 2.
        buttonIndex = System.Array.IndexOf(buttonList, buttonLabel);
    }
}
