/*
 * Tests how much of a RectTransform is on screen by projecting its four world corners through a
 * camera and counting those inside the screen's pixel rectangle.
 */
using UnityEngine;

public static class RectExtensions
{
    private static int CountCornersVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        Rect screenBounds = new Rect(0f, 0f, Screen.width, Screen.height);
        Vector3[] objectCorners = new Vector3[4];
        rectTransform.GetWorldCorners(objectCorners);

        int visibleCorners = 0;
        Vector3 tempScreenSpaceCorner;
        for (var i = 0; i < objectCorners.Length; i++)
        {
            tempScreenSpaceCorner = camera.WorldToScreenPoint(objectCorners[i]);
            // Rect.Contains tests only x and y, so depth is dropped. The right and top edges are
            // exclusive.
            if (screenBounds.Contains(tempScreenSpaceCorner))
            {
                visibleCorners++;
            }
        }
        return visibleCorners;
    }

    public static bool IsFullyVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        return rectTransform.CountCornersVisibleFrom(camera) == 4;
    }

    public static bool IsPartiallyVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        return rectTransform.CountCornersVisibleFrom(camera) > 0;
    }
}
