/*
 * Shows the controller-diagram object that matches the current controller type, each time the
 * component is enabled.
 */
using AC;
using UnityEngine;

public class ControlsLayout : MonoBehaviour
{
    public GameObject X360Layout;
    public GameObject PS4Layout;
    public GameObject SwitchLayout;

    private void OnEnable()
    {
        X360Layout.SetActive(false);
        PS4Layout.SetActive(false);
        SwitchLayout.SetActive(false);

        // All three layouts are hidden first, so a type string outside the three cases leaves
        // every layout hidden.
        var controllerType = ControllerMapping.GetControllerType();
        switch(controllerType)
        {
            case "Xbox":
                X360Layout.SetActive(true);
                break;
            case "Playstation":
                PS4Layout.SetActive(true);
                break;
            case "Switch":
                SwitchLayout.SetActive(true);
                break;
        }
    }
}
