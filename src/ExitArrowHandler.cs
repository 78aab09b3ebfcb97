/*
 * At scene start, copies scene attribute 1 into global boolean 14, treating a missing attribute as
 * false, and turns the ReturnArrow menu on when true; it never turns it off.
 */
using AC;
using UnityEngine;

public class ExitArrowHandler : MonoBehaviour
{
    void Start()
    {
        InvVar returnExitVariable = KickStarter.sceneSettings.GetAttribute(1);
        bool visibilityState = returnExitVariable != null && returnExitVariable.BooleanValue;
        GlobalVariables.SetBooleanValue(14, visibilityState, displayInEditor: true);
        if (visibilityState)
        {
            Menu ReturnArrowMenu = PlayerMenus.GetMenuWithName("ReturnArrow");
            if (ReturnArrowMenu)
            {
                ReturnArrowMenu.TurnOn(true);
            }
        } 
    }
}
