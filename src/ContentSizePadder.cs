/*
 * Caps the width of a content-fitted UI rect at the smaller of a 240-high view's width and the
 * render camera's pixel width, less Padding on each side. Once the rect reaches the cap, fitting
 * turns unconstrained with a fixed size; otherwise preferred-size fitting returns. The check
 * reruns on enable, on rect size changes and on camera aspect changes.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(ContentSizeFitter))]
public class ContentSizePadder : MonoBehaviour
{
    private bool _hasSetComponents;
    private RectTransform RectTransform;
    private ContentSizeFitter ContentSizeFitter;
    private Camera GameViewCamera;
    public int Padding;

    void Awake()
    {
        SetComponents();
        CustomCamera2D.OnAspectChanged += SetFit;
    }

    void OnDestroy()
    {
        CustomCamera2D.OnAspectChanged -= SetFit;
    }

    void OnDisable()
    {
        ContentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
    }

    void OnEnable()
    {
        GameViewCamera = Cameras.GetCamRender();
        SetFit();
    }

    void OnRectTransformDimensionsChange()
    {
        SetComponents();
        SetFit();
    }

    void SetComponents()
    {
        if (_hasSetComponents)
        {
            return;
        }

        ContentSizeFitter = GetComponent<ContentSizeFitter>();
        RectTransform = GetComponent<RectTransform>();
        _hasSetComponents = true;
    }

    void SetFit()
    {
        if (GameViewCamera == null)
        {
            return;
        }

        // For a 1920x1080 screen, 240 * 1920 / 1080 is about 426.7; with a 1920-pixel camera and
        // Padding 10 the cap is 406.7.
        float targetWidth = 240f * Screen.width / Screen.height;
        int currentWidth = GameViewCamera.pixelWidth;
        float resolution = Mathf.Min(targetWidth, currentWidth) - Padding * 2;
        if (RectTransform.rect.width >= resolution)
        {
            ContentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
            RectTransform.sizeDelta = new Vector2(resolution, 240);
        }
        else
        {
            // OnDisable is reused here to restore preferred-size fitting.
            OnDisable();
        }
    }
}
