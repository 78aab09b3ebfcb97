/*
 * In keyboard or controller mode, eases the scroll view each frame so the highlighted save button
 * stays in view. The target position comes from that button's index among the child
 * SaveGameButtons.
 */
using AC;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class FocusSelectedSave : MonoBehaviour
{
    public float lerpTime;

    private ScrollRect scrollRect;
    private SaveGameButton[] saveButtons;
    private float highlightedIndex;
    public void OnEnable()
    {
        scrollRect = GetComponent<ScrollRect>();
        saveButtons = GetComponentsInChildren<SaveGameButton>();
    }

    public void Update()
    {
        if (KickStarter.settingsManager.inputMethod != InputMethod.KeyboardOrController)
        {
            return;
        }
        var highlighted = saveButtons.FirstOrDefault(x => x.IsSaveHighlighted);
        if (highlighted != null)
        {
            // When nothing is highlighted, the previous index is kept, so the view holds its
            // place.
            highlightedIndex = Array.IndexOf(saveButtons, highlighted);
        }
        // Lerp clamps its factor at 1, so a frame longer than lerpTime snaps straight to the
        // target.
        scrollRect.verticalNormalizedPosition = Mathf.Lerp(scrollRect.verticalNormalizedPosition, CalculateVerticalPosition(), Time.unscaledDeltaTime / lerpTime);
    }

    private float CalculateVerticalPosition()
    {
        int count = saveButtons.Count(x => x.gameObject.activeInHierarchy);
        if (count > 1)
        {
            // Index 0 gives 1, the top. With five active buttons, index 2 gives 1 - 2/4 = 0.5.
            // Fewer than two active buttons give 0.
            return 1f - Mathf.Clamp(highlightedIndex / (count - 1), 0, 1);
        }
        return 0;
    }
}
