/*
 * Shows its Image only when the input method is not keyboard or controller, and checks again on
 * each input-method change event.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CursorInputImageOnly : MonoBehaviour
{
    private Image image;

    private void Start()
    {
        image = GetComponent<Image>();
        InputChanged(KickStarter.settingsManager.inputMethod);
    }

    private void OnEnable()
    {
        RewiredInputListener.InputMethodChanged += InputChanged;
        // Before Start has cached the image, OnEnable only subscribes, and Start then applies the
        // current input method once.
        if (image != null)
        {
            InputChanged(KickStarter.settingsManager.inputMethod);
        }
    }

    private void OnDisable()
    {
        RewiredInputListener.InputMethodChanged -= InputChanged;
    }

    private void InputChanged(InputMethod newMethod)
    {
        image.enabled = !(newMethod == InputMethod.KeyboardOrController);
    }
}
