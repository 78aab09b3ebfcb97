using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Same as CanvasScaler's screen-size scaling, but it measures the canvas's world camera in pixels
/// when one is set.
/// </summary>
public class CustomCanvasScaler : CanvasScaler
{
    private Canvas m_RootCanvas;

    private const float kLogBase = 2f;

    protected override void OnEnable()
    {
        m_RootCanvas = GetComponent<Canvas>();
        base.OnEnable();
    }

    protected override void HandleScaleWithScreenSize()
    {
        Vector2 vector;
        if (m_RootCanvas.worldCamera != null)
        {
            vector = new Vector2(m_RootCanvas.worldCamera.pixelWidth, m_RootCanvas.worldCamera.pixelHeight);
        }
        else
        {
            vector = new Vector2(Screen.width, Screen.height);
        }
        int targetDisplay = m_RootCanvas.targetDisplay;
        // A secondary display, if present, overrides the camera or screen size.
        if (targetDisplay > 0 && targetDisplay < Display.displays.Length)
        {
            Display display = Display.displays[targetDisplay];
            vector = new Vector2(display.renderingWidth, display.renderingHeight);
        }
        float num = 0f;
        switch (m_ScreenMatchMode)
        {
            case ScreenMatchMode.MatchWidthOrHeight:
                {
                    // The blend is done in log2 space. For example, a width ratio of 2 and a
                    // height ratio of 0.5 with match 0.5 give 2^0 = 1.
                    float a = Mathf.Log(vector.x / m_ReferenceResolution.x, 2f);
                    float b = Mathf.Log(vector.y / m_ReferenceResolution.y, 2f);
                    float time = Mathf.Lerp(a, b, m_MatchWidthOrHeight);
                    num = Mathf.Pow(2f, time);
                    break;
                }
            case ScreenMatchMode.Expand:
                // Expand uses the smaller ratio so the whole reference area fits. Shrink uses the
                // larger one.
                num = Mathf.Min(vector.x / m_ReferenceResolution.x, vector.y / m_ReferenceResolution.y);
                break;
            case ScreenMatchMode.Shrink:
                num = Mathf.Max(vector.x / m_ReferenceResolution.x, vector.y / m_ReferenceResolution.y);
                break;
        }
        SetScaleFactor(num);
        SetReferencePixelsPerUnit(m_ReferencePixelsPerUnit);
    }
}
