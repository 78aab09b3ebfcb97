/*
 * Zooms the picture through three levels with a timed animation. Zoom sets the static
 * RequestedZoomLevel and the ZoomLevel variable and plays a sound. RequestFocusPosition, called
 * right after it, picks the target position. Update then eases every child element's size and
 * Content's position over ZoomTime. A click that is not a drag, or the ImageAnalysisZoom button,
 * steps up one level and wraps back to 0, while ZoomOut stops at 0.
 */
using AC;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

[Serializable]
internal class ZoomableContent
{
    /// <summary>
    /// The sizeDelta captured on enable. Zoom factors multiply this size, not the current one.
    /// </summary>
    public Vector2 InitialSize;
    public RectTransform Element;

    public void UpdateZoom(float zoom)
    {
        Element.sizeDelta = InitialSize * zoom;
    }
}

public class ZoomOnClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IEndDragHandler
{
    public RectTransform Content;
    public Variables Variables;

    public Sound AudioSource;
    public AudioClip ZoomInSound;
    public AudioClip ZoomOutSound;

    /// <summary>
    /// Static, so every instance shares it, and PicturePointsFocused reads it.
    /// </summary>
    public static int RequestedZoomLevel;
    [HideInInspector]
    public Vector3 RequestedPosition;
    [HideInInspector]
    public MenuButton Photo;
    public float ZoomTime = 0.3f;

    bool isDragging;

    float zoomStartTime;
    int previousZoomLevel;

    Vector3 previousPosition;

    bool isZooming;

    const int maxZoomLevel = 2;

    /// <summary>
    /// Squared growth: level 0 gives 1, level 1 gives 1.96 and level 2 gives 3.24.
    /// </summary>
    float GetZoom(float level) => Mathf.Pow(1 + level * 0.4f, 2);
    private Vector3 CurrentPosition
    {
        // Z is left out, so moves change only x and y and Content keeps its depth.
        get => Content.position.WithZ(0);
        set => Content.position = value.WithZ(Content.position.z);
    }

    ZoomableContent[] zoomableContent;

    GVar zoomVariable;

    public void OnEnable()
    {
        // Includes Content itself, since GetComponentsInChildren also returns the component on the
        // same object.
        zoomableContent = Content.GetComponentsInChildren<RectTransform>()
            .Select(x => new ZoomableContent
            {
                InitialSize = x.sizeDelta,
                Element = x
            })
            .ToArray();

        Photo = PlayerMenus.GetElementWithName("ImageAnalysis", "Photo") as MenuButton;
        zoomVariable = Variables.GetVariable("ZoomLevel");

        EventManager.OnFinishLoading += ResetZoom;
    }

    public void OnDisable()
    {
        EventManager.OnFinishLoading -= ResetZoom;
        ResetZoom();

        foreach (var item in zoomableContent)
        {
            // Update does not run while disabled, so the original sizes are applied here directly.
            item.UpdateZoom(GetZoom(0));
        }
    }

    public void ZoomOut()
    {
        Zoom(-1, false);
        RequestFocusPosition(Vector3.zero);
    }

    public void Update()
    {
        // Keyboard or controller
        if (KickStarter.playerInput.InputGetButtonDown("ImageAnalysisZoom") && KickStarter.stateHandler.gameState == GameState.Normal && !IsModalVisible)
        {
            Zoom(+1);
            RequestFocusPosition(Vector3.zero);
        }

        // lerpValue passes 1 once ZoomTime has elapsed. Lerp clamps it, so the last frame lands
        // exactly on the target before isZooming turns false.
        float lerpValue = (Time.time - zoomStartTime) / ZoomTime;

        if (isZooming)
        {
            UpdateZoom(lerpValue);
            UpdateMove(lerpValue);

            isZooming = lerpValue <= 1;
        }

        UpdateCursor();
    }

    private bool IsModalVisible => PlayerMenus.GetElementWithName("ImageAnalysis", "Modal").IsVisible;

    private void UpdateZoom(float lerpValue)
    {
        var requestedZoom = Mathf.Lerp(previousZoomLevel, RequestedZoomLevel, lerpValue);

        foreach (var item in zoomableContent)
        {
            item.UpdateZoom(GetZoom(requestedZoom));
        }
    }
    private void UpdateMove(float lerpValue)
    {
        CurrentPosition = Vector3.Lerp(previousPosition, RequestedPosition, lerpValue);
    }

    private void UpdateCursor()
    {
        // Update cursor depending on zoom level
        Photo.cursorID = RequestedZoomLevel == maxZoomLevel ? 14 : 13;
    }

    /// <summary>
    /// Unity's input module sends pointer-up before end-drag, so releasing a drag still finds
    /// isDragging true and does not zoom.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (isDragging)
        {
            return;
        }

        // Zoom must run first, because RequestFocusPosition reads the old and new levels that Zoom
        // sets.
        Zoom(+1);
        RequestFocusPosition(UnityUICursor.GetCursorRect().position);
    }

    private void RequestFocusPosition(Vector3 inputPosition)
    {
        previousPosition = CurrentPosition;

        // Calculate finger offset on picture
        Vector3 fingerOffset = CurrentPosition + new Vector3(-inputPosition.x, -inputPosition.y);

        // Not zoomed in, return to the center
        if (RequestedZoomLevel == 0)
        {
            RequestedPosition = Vector3.zero;
            return;
        }

        // Scales the offset from the old zoom to the new one. For example, with Content at (0, 0),
        // a click at (100, 50) going from level 0 to 1 gives (-100, -50) × 1.96 = (-196, -98).
        RequestedPosition = (fingerOffset / GetZoom(previousZoomLevel)) * GetZoom(RequestedZoomLevel);
    }

    private void Zoom(int zoomLevelChange, bool loop = true)
    {
        zoomStartTime = Time.time;
        previousZoomLevel = RequestedZoomLevel;

        int levelCount = maxZoomLevel + 1;
        if (loop)
        {
            RequestedZoomLevel = (RequestedZoomLevel + zoomLevelChange + levelCount) % levelCount;   // Adding levelCount accounts for the % operator keeping the sign (e.g. -1 % 3 = -1, instead of 2)
        }
        else
        {
            RequestedZoomLevel = Mathf.Clamp(RequestedZoomLevel + zoomLevelChange, 0, maxZoomLevel);
        }

        zoomVariable.SetValue(RequestedZoomLevel, SetVarMethod.SetValue);

        if (previousZoomLevel != RequestedZoomLevel)
        {
            // Wrapping from level 2 to 0 counts as a lower level, so it plays the zoom-out sound.
            AudioSource.Play(RequestedZoomLevel > previousZoomLevel ? ZoomInSound : ZoomOutSound, false, 0);
        }

        isZooming = true;
    }

    private void ResetZoom()
    {
        RequestedZoomLevel = 0;
        previousZoomLevel = 0;
        UpdateZoom(RequestedZoomLevel);

        zoomVariable.SetValue(RequestedZoomLevel, SetVarMethod.SetValue);
        RequestFocusPosition(Vector3.zero);
        // The animation moves Content back to the centre, also when none was running.
        isZooming = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDragging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDragging = false;
    }

    /// <summary>
    /// Unity's input module sends pointer-up only to the object that took the pointer-down, so this
    /// empty handler lets OnPointerUp fire.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        
    }
}
