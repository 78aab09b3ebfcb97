/*
 * Binds the Options menu's NoSpeechTimeout toggle to the global variable of the same name and to
 * the speech manager's displayForever. The toggle shows touch or button text depending on the
 * current input method. Start loads the stored value into the toggle, clicks write it back, and
 * ResetToDefault turns it off.
 */
using AC;
using UnityEngine;

public class SetNoSpeechTimeout : MonoBehaviour, OptionsSetting
{
    private MenuToggle toggle;
    private GVar speechTimeoutVar;
    public string touchString;
    public int touchID;
    public string buttonString;
    public int buttonID;

    /// <summary>
    /// Both the label and its lineID are swapped, so the translation follows the text shown. It
    /// returns early if the toggle was not found or no settings manager exists yet.
    /// </summary>
    private void RefreshString()
    {
        if (toggle == null || KickStarter.settingsManager == null)
            return;
        if (KickStarter.settingsManager.inputMethod == InputMethod.TouchScreen)
        {
            toggle.label = touchString;
            toggle.lineID = touchID;
        }
        else
        {
            toggle.label = buttonString;
            toggle.lineID = buttonID;
        }
    }

    public void OnInputChanged(InputMethod newMethod)
    {
        RefreshString();
    }

    void OnEnable()
    {
        toggle = PlayerMenus.GetElementWithName("Options", "NoSpeechTimeout") as MenuToggle;
        EventManager.OnMenuElementClick += OnClick;
        RewiredInputListener.InputMethodChanged += OnInputChanged;
        RefreshString();
    }

    void OnDisable()
    {
        EventManager.OnMenuElementClick -= OnClick;
        RewiredInputListener.InputMethodChanged -= OnInputChanged;
    }

	void Start ()
    {
        speechTimeoutVar = GlobalVariables.GetVariable("NoSpeechTimeout");
        // Runs after OnEnable, which has already looked up the toggle.
        toggle.isOn = speechTimeoutVar.BooleanValue;
    }

    void OnClick(Menu _menu, MenuElement _element, int _slot, int buttonpressed)
    {
        if (_element == toggle)
        {
            SetValue(toggle.isOn);
        }
    }

    private void SetValue(bool noSpeechTimeout)
    {
        toggle.isOn = noSpeechTimeout;
        GlobalVariables.SetBooleanValue(speechTimeoutVar.id, noSpeechTimeout, true);
        // Read back from the variable just written, so the speech setting always mirrors the
        // stored value.
        KickStarter.speechManager.displayForever = speechTimeoutVar.BooleanValue;
    }

    public void ResetToDefault()
    {
        SetValue(false);
    }
}
