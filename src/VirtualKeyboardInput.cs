/*
 * Adds hold-to-repeat to a virtual keyboard button. While UISubmit is held with the button
 * selected, or while its shortcut input is held, the button is pressed again after a delay and
 * then at a steady rate. Selection state comes from the event system callbacks.
 */
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VirtualKeyboardInput : MonoBehaviour, ISelectHandler, IDeselectHandler
{

    private float nextRepeatTime;
    private float initialWaitBeforeRepeat = 0.5f;
    private float repeatDelay = 0.08f;
    private Button button;
    private bool isSelected;
    public string ShortcutInputName;
    private bool hasStarted = false;
    
    void Start()
    {
        button = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
        bool shortcutPressed = !string.IsNullOrEmpty(ShortcutInputName) && KickStarter.playerInput.InputGetButton(ShortcutInputName);
        bool submitPressed = isSelected && KickStarter.playerInput.InputGetButton("UISubmit");

        // Only a shortcut gets an immediate press on the first frame; a held submit produces only
        // the repeats.
        if (!hasStarted && shortcutPressed)
        {
            button.PressButton();
        }
        if (submitPressed || shortcutPressed)
        {
            if (!hasStarted)
            {
                // If the input is held from t = 10, the first repeat comes after 10.5 and later
                // ones come about every 0.08 seconds, limited by frame rate.
                nextRepeatTime = Time.unscaledTime + initialWaitBeforeRepeat;
                hasStarted = true;
            }
            else
            {
                if (Time.unscaledTime > nextRepeatTime)
                {
                    nextRepeatTime = Time.unscaledTime + repeatDelay;
                    button.PressButton();
                }
            }
        }
        else
        {
            // Releasing both inputs resets the state, so the next hold starts with the full
            // half-second wait.
            hasStarted = false;
        }
    }
    public void OnSelect(BaseEventData eventData)
    {
        isSelected = true;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        isSelected = false;
    }

    /// <summary>
    /// Stops a key that is hidden while selected from repeating when re-enabled, and lets a
    /// shortcut still held then press at once again.
    /// </summary>
    private void OnDisable()
    {
        isSelected = false;
        hasStarted = false;
    }
}
