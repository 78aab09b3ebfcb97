/*
 * Each time the object is enabled, waits half a second, then activates and selects the input field
 * unless the input method is KeyboardOrController.
 */
using AC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FocusInput : MonoBehaviour
{
    public InputField Input;

    public void OnEnable()
    {
        SetInputFocus();
    }

    private void SetInputFocus()
    {
        StartCoroutine(SetInputFocusAfterDelay());
    }

    IEnumerator SetInputFocusAfterDelay()
    {
        // Uses unscaled time, so the delay still elapses when the time scale is zero.
        yield return new WaitForSecondsRealtime(0.5f);
        if (KickStarter.settingsManager.inputMethod != InputMethod.KeyboardOrController)
        {
            Input.ActivateInputField();
            Input.Select();
        }
    }
}
