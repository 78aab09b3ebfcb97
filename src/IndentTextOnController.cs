/*
 * Shifts a UI element sideways while keyboard or controller input is active and puts it back
 * otherwise, re-applying the position on every enable and on every input-method change. The
 * horizontal anchored position used for other input methods is recorded once, before any indent is
 * applied.
 */
using AC;
using UnityEngine;

public class IndentTextOnController : MonoBehaviour
{
    public int ControllerIndentation;
    private RectTransform rectTransform;
    /// <summary>
    /// Nullable so that it is captured only on the first enable. Later enables may find the element
    /// already indented, and reading its position then would lose the true starting point.
    /// </summary>
    private float? originalX;

    private void OnEnable()
    {
        rectTransform = GetComponent<RectTransform>();
        if (originalX == null)
            originalX = rectTransform.anchoredPosition.x;
        RewiredInputListener.InputMethodChanged += OnInputChanged;
        SetIndent(KickStarter.settingsManager.inputMethod);
    }

    private void OnDisable()
    {
        RewiredInputListener.InputMethodChanged -= OnInputChanged;
    }

    private void OnInputChanged(InputMethod newMethod)
    {
        SetIndent(newMethod);
    }

    private void SetIndent(InputMethod newMethod)
    {
        // ControllerIndentation is an absolute X value, not an offset. For example, with 40 the X
        // becomes 40 whatever originalX is.
        rectTransform.anchoredPosition = rectTransform.anchoredPosition.WithX(newMethod == InputMethod.KeyboardOrController
            ? ControllerIndentation
            : originalX.Value);
    }
}
