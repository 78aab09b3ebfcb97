/*
 * Shifts a HUD element sideways by XOffset when the camera's aspect ratio falls below
 * AspectThreshold, and centres it again otherwise. The check runs once on enable and again each
 * time the camera raises its aspect-change event while this component is enabled.
 */
using UnityEngine;

public class AspectHandler : MonoBehaviour
{
    public RectTransform rectTransform;

    public float AspectThreshold;
    public float XOffset;

    public void OnAspectChanged()
    {
        // move the HUD around when it gets too close to the edges:
        if (AC.CustomCamera2D.GetAspectRatio(true) < AspectThreshold)
        {
            // Only x moves; y is read back from the current position so vertical layout is kept.
            rectTransform.anchoredPosition = new Vector2(XOffset, rectTransform.anchoredPosition.y);
        }
        else
        {
            rectTransform.anchoredPosition = new Vector2(0.0f, rectTransform.anchoredPosition.y);
        }

        rectTransform.ForceUpdateRectTransforms();
    }

    private void OnEnable()
    {
        AC.CustomCamera2D.OnAspectChanged += OnAspectChanged;
        OnAspectChanged();
    }

    private void OnDisable()
    {
        AC.CustomCamera2D.OnAspectChanged -= OnAspectChanged;
    }
}
