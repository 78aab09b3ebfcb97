/*
 * Finds the rectangle being looked at: the first FocusRect in array order whose ZoomLevel equals
 * ZoomOnClick's static RequestedZoomLevel and whose rect is fully on screen from the main camera.
 * That rect's callback runs, or the fallback runs if none matches.
 */
using AC;
using System;
using UnityEngine;

[Serializable]
public class FocusRect
{
    public RectTransform Rect;
    public CallAL OnFocused;
    public int ZoomLevel;
}

public class PicturePointsFocused : MonoBehaviour
{
    public FocusRect[] FocusRects;
    public CallAL OnNothingFocused;

    public void CallFocused()
    {
        FocusRect focusedRect = FindFocused();
        if (focusedRect != null)
        {
            focusedRect.OnFocused.Call("Rect focused");
            return;
        }

        OnNothingFocused.Call("No rect focused");
    }

    public FocusRect FindFocused()
    {
        foreach (var focusRect in FocusRects)
        {
            if (focusRect.ZoomLevel == ZoomOnClick.RequestedZoomLevel && focusRect.Rect.IsFullyVisibleFrom(Cameras.GetCamMain()))
            {
                return focusRect;
            }
        }

        return null;
    }
}
