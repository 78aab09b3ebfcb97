/*
 * Canvas scaler that, in scale-with-screen-size mode, measures the canvas's world camera pixel
 * size instead of the screen when a camera is set, and a secondary display's rendering size when
 * the canvas targets one. The scale factor for the chosen match mode is then computed from that
 * size and the reference resolution.
 */
using UnityEngine;
using UnityEngine.UI;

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
        Vector2 screenSize;
        if (m_RootCanvas.worldCamera != null)
        {
            screenSize = new Vector2(m_RootCanvas.worldCamera.pixelWidth, m_RootCanvas.worldCamera.pixelHeight);
        }
        else
        {
            screenSize = new Vector2(Screen.width, Screen.height);
        }
        int targetDisplay = m_RootCanvas.targetDisplay;
        // Display 0 and out-of-range indices keep the camera or screen size.
        if (targetDisplay > 0 && targetDisplay < Display.displays.Length)
        {
            Display display = Display.displays[targetDisplay];
            screenSize = new Vector2(display.renderingWidth, display.renderingHeight);
        }
        float scaleFactor = 0f;
        switch (m_ScreenMatchMode)
        {
            case ScreenMatchMode.MatchWidthOrHeight:
                {
                    float logWidth = Mathf.Log(screenSize.x / m_ReferenceResolution.x, kLogBase);
                    float logHeight = Mathf.Log(screenSize.y / m_ReferenceResolution.y, kLogBase);
                    // Interpolation happens in log2 space: reference 1920x1080, screen 3840x1080
                    // and match 0.5 give logs 1 and 0, an average of 0.5 and a scale of about
                    // 1.41.
                    float logWeightedAverage = Mathf.Lerp(logWidth, logHeight, m_MatchWidthOrHeight);
                    scaleFactor = Mathf.Pow(kLogBase, logWeightedAverage);
                    break;
                }
            case ScreenMatchMode.Expand:
                // Expand takes the smaller ratio so the whole reference fits on screen; Shrink
                // takes the larger.
                scaleFactor = Mathf.Min(screenSize.x / m_ReferenceResolution.x, screenSize.y / m_ReferenceResolution.y);
                break;
            case ScreenMatchMode.Shrink:
                scaleFactor = Mathf.Max(screenSize.x / m_ReferenceResolution.x, screenSize.y / m_ReferenceResolution.y);
                break;
        }
        SetScaleFactor(scaleFactor);
        SetReferencePixelsPerUnit(m_ReferencePixelsPerUnit);
    }
}
