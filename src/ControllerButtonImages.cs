/*
 * Maps a controller button to a sprite for the controller type that ControllerMapping currently
 * reports. ControllerButtonImages holds one ButtonImages set per controller type. Its
 * GetButtonImage picks the set whose ControllerType matches, or else the set named "Xbox", and
 * then asks that set for the sprite of the given button.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ButtonImages
{
    public string ControllerType;
    public Sprite AButton;
    public Sprite BButton;
    public Sprite XButton;
    public Sprite YButton;
    public Sprite LeftBumper;
    public Sprite RightBumper;
    public Sprite StickLeft;
    public Sprite StickRight;
    public Sprite LeftTrigger;
    public Sprite RightTrigger;

    /// <summary>
    /// Any button value without its own case logs a warning and returns null instead of throwing.
    /// </summary>
    public Sprite GetButtonImage(ControllerButton button)
    {
        switch (button)
        {
            case ControllerButton.A:
                return AButton;
            case ControllerButton.B:
                return BButton;
            case ControllerButton.X:
                return XButton;
            case ControllerButton.Y:
                return YButton;
            case ControllerButton.BumperLeft:
                return LeftBumper;
            case ControllerButton.BumperRight:
                return RightBumper;
            case ControllerButton.StickLeft:
                return StickLeft;
            case ControllerButton.StickRight:
                return StickRight;
            case ControllerButton.LeftTrigger:
                return LeftTrigger;
            case ControllerButton.RightTrigger:
                return RightTrigger;
            default:
                Debug.LogWarning("Undefined button "+button);
                return null;
        }
    }
}

[CreateAssetMenu(fileName = "ControllerButtonImages", menuName = "Telvora/Controller Button Images")]
public class ControllerButtonImages : ScriptableObject
{
    public List<ButtonImages> ControllerImages;
    public List<string> ControllerNames;

    public Sprite GetButtonImage(ControllerButton button)
    {
        var controllerType = ControllerMapping.GetControllerType();
        return GetControllerImages(controllerType).GetButtonImage(button);
    }
    
    /// <summary>
    /// Returns the first set whose ControllerType equals the given type exactly. Otherwise it
    /// returns the last set typed "Xbox" that the loop passed, or null when the list has neither.
    /// </summary>
    private ButtonImages GetControllerImages(string controllerType)
    {
        ButtonImages xboxImages = null;
        foreach (var controller in ControllerImages)
        {
            if (controller.ControllerType == controllerType)
            {
                return controller;
            }
            if (controller.ControllerType == "Xbox")
            {
                xboxImages = controller;
            }
        }
        return xboxImages;
    }
}
