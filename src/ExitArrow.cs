/*
 * While enabled, keeps the ReturnArrow menu on, noting whether it was already on; if so it clears
 * global boolean 14. A click in that menu turns off the menu owning this object's canvas, calls
 * SetNull on the runtime inventory and applies SetState, which also runs on disable. SetState
 * turns the arrow off unless it was already on and scene attribute 1 is true, when global 14 is
 * copied back from that attribute.
 */
using UnityEngine;
using AC;

public class ExitArrow : MonoBehaviour
{
    Menu m_ArrowMenu;
    bool m_IsOverriding;

    public void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int buttonPressed)
    {
        if (_menu == m_ArrowMenu)
        {
            Menu ReturnableMenu = GetReturnableMenu;
            if (ReturnableMenu)
            {
                ReturnableMenu.TurnOff(true);
            }
            KickStarter.runtimeInventory.SetNull(false);
            SetState();
        }
    }

    Menu GetReturnableMenu
    {
        get
        {
            return KickStarter.playerMenus.GetMenuWithCanvas(GetComponent<Canvas>());


        }
    }
    void OnEnable()
    {
        m_ArrowMenu = PlayerMenus.GetMenuWithName("ReturnArrow");
        if (m_ArrowMenu)
        {
            m_IsOverriding = m_ArrowMenu.IsOn();
            if (m_IsOverriding)
            {
                GlobalVariables.SetBooleanValue(14, false, displayInEditor: true);
            }
            m_ArrowMenu.TurnOn(true);
        }
        EventManager.OnMenuElementClick += OnMenuElementClick;
    }

    void OnDisable()
    {
        SetState();
        EventManager.OnMenuElementClick -= OnMenuElementClick;
    }

    void SetState()
    {
        bool visibilityState = false;
        // Without an override the state stays false, so the arrow menu is always turned off.
        if (m_IsOverriding)
        {
            InvVar returnExitVariable = KickStarter.sceneSettings.GetAttribute(1);
            visibilityState = returnExitVariable != null && returnExitVariable.BooleanValue;
            GlobalVariables.SetBooleanValue(14, visibilityState, displayInEditor: true);
        }
        if (m_ArrowMenu && !visibilityState)
        {
            m_ArrowMenu.TurnOff(true);
        }
    }
}
