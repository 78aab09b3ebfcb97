/*
 * Shows one hotspot's label, marker point and optional icon on a screen-space canvas, fading it
 * through a CanvasGroup. A pool calls Connect with a HighlightPresentation, which fills the text,
 * picks icon, point and text visibility by VariantSelection.Variant, places the element at the
 * hotspot's screen position and places the text from one of several RectPositioning setups; false
 * means it should not be shown. A BoxCollider2D follows the text rect every frame. Hide fades out
 * and then deactivates the object; HideInstant deactivates it at once.
 */
using System.Collections;
using AC;
using HeathenEngineering.Core.UIX.Extensions;
using UnityEngine;
using UnityEngine.UI;

public static class VariantSelection
{
    /// <summary>
    /// Picks how icons, points and texts combine in Connect and in the pool: 0 shows point and text
    /// and never an icon; 1 shows the icon instead of the point, with text only when there is no
    /// icon; 2 shows the icon when there is one and leaves its text to the fader and ShowText.
    /// </summary>
    public static int Variant = 2;
}

public class HotspotHighlight : MonoBehaviour
{
    /// <summary>
    /// Fade length in seconds of Time.time.
    /// </summary>
    private const float FadeTime = 0.2f;
    public Text Text;
    public Image Point;
    public Image Icon;

    [HideInInspector]
    public Hotspot Hotspot;

    private RectTransform textRect;
    private BoxCollider2D textCollider;
    private HighlightTextFader textFader;
    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;
    private Canvas canvasElement;
    private Coroutine fadeRoutine;
    /// <summary>
    /// Set from presentation.Instant in Connect and read by the next OnEnable to skip the fade-in.
    /// </summary>
    private bool skipFade;
    /// <summary>
    /// Requests a second clamp of the text in the next OnGUI Layout event.
    /// </summary>
    private bool updateTextNextLateUpdate;

    private RectPositioning defaultPositioning;
    private RectPositioning defaultIconTextPositioning;

    private void OnEnable()
    {
        // Cached on each enable; Connect uses these components, so it needs OnEnable to have run
        // at least once.
        rectTransform = GetComponent<RectTransform>();
        textCollider = GetComponent<BoxCollider2D>();
        canvasGroup = GetComponent<CanvasGroup>();
        canvasElement = GetComponent<Canvas>();

        textRect = Text.GetComponent<RectTransform>();
        textFader = Text.GetComponent<HighlightTextFader>();
        var anchor = new Vector2(0.5f, 0.5f);
        // Centered anchors and pivot with the text 11 units up; the icon setup below uses 13.
        defaultPositioning = new RectPositioning
        {
            anchorMin = anchor,
            anchorMax = anchor,
            pivot = anchor,
            anchoredPosition = new Vector2(0f, 11f)
        };
        defaultIconTextPositioning = new RectPositioning
        {
            anchorMin = anchor,
            anchorMax = anchor,
            pivot = anchor,
            anchoredPosition = new Vector2(0f, 13f)
        };

        // For a highlight the pool activates, Connect ran first, so its Instant flag decides
        // between fading in and showing at once.
        if (!skipFade)
            fadeRoutine = StartCoroutine(Fade(true));
        else
            SetAlpha(1);
    }
    /// <summary>
    /// The four RectTransform values that decide where the text sits; SetPosition writes them onto
    /// the text.
    /// </summary>
    public struct RectPositioning
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 pivot;
        public Vector2 anchoredPosition;

        public RectPositioning(RectTransform rect)
        {
            this.anchorMin = rect.anchorMin;
            this.anchorMax = rect.anchorMax;
            this.pivot = rect.pivot;
            this.anchoredPosition = rect.anchoredPosition;
        }
        /// <summary>
        /// Keeps anchors and pivot of rect and replaces only the anchored position.
        /// </summary>
        public RectPositioning(RectPositioning rect, Vector2 newAnchoredPosition)
        {
            this.anchorMin = rect.anchorMin;
            this.anchorMax = rect.anchorMax;
            this.pivot = rect.pivot;
            this.anchoredPosition = newAnchoredPosition;
        }
    }

    /// <summary>
    /// The scroll camera is used only when the pool's flag is set and one exists; otherwise the
    /// render camera.
    /// </summary>
    private static Camera GetCamera()
    {
        var scrollCam = Cameras.GetCamScroll();

        //If we are over the scroll camera
        if (HotspotHighlightsPool.UseScrollCam && scrollCam != null)
            return scrollCam;

        return Cameras.GetCamRender();
    }

    public bool Connect(HighlightPresentation presentation)
    {
        int lang = Options.GetLanguage();

        Text.color = presentation.Color;
        Point.color = presentation.Color;
        Text.text = presentation.Hotspot.GetName(lang);

        // When combining, the inventory prefix label for the selected item goes in front of the
        // name.
        if (presentation.ShowCombine)
            Text.text = KickStarter.runtimeInventory.GetHotspotPrefixLabel(KickStarter.runtimeInventory.SelectedItem, KickStarter.runtimeInventory.SelectedItem.GetFullLabel(lang), lang) + " " + Text.text;

        Icon.sprite = presentation.Icon;

        if (Icon.sprite != null)
        {
            // The icon keeps the sprite's pixel size.
            Icon.rectTransform.sizeDelta = Icon.sprite.rect.size;
            Icon.SetAlpha(presentation.IconTransparency);
        }

        var iconExists = presentation.Icon != null;

        switch (VariantSelection.Variant)
        {
            case 0:
                Icon.enabled = false;
                Point.enabled = true;
                textFader.SetVisible(true);
                break;
            case 1:
                Icon.enabled = iconExists;
                Point.enabled = !iconExists;
                textFader.SetVisible(!iconExists);
                break;
            case 2:
                Icon.enabled = iconExists;
                Point.enabled = !iconExists;
                textFader.enabled = iconExists;
                if (iconExists)
                {
                    textFader.SetVisible(presentation.ShowText, true, presentation.SkipFadeDelay);
                }
                else
                {
                    textFader.SetVisible(true);
                }
                break;
        }

        // Lets a selected highlight's canvas use its own sorting.
        canvasElement.overrideSorting = presentation.IsSelected;
        skipFade = presentation.Instant;
        Hotspot = presentation.Hotspot;

        var hotspotPosition = Hotspot.highlight.transform.position;

        // With an icon, a set customControllerIconPos replaces the highlight's position.
        if (iconExists && Hotspot.customControllerIconPos != null)
            hotspotPosition = Hotspot.customControllerIconPos.position;

        var cam = GetCamera();
        // Cameras sized 6.1 or more shrink the element: size 12 gives 12 / 6 - 0.01 = 1.99,
        // dividing the screen position and scaling by 1/1.99; smaller sizes keep 1.
        float orthoScaling = cam.orthographicSize >= 6.1 ? cam.orthographicSize / 6f - 0.01f : 1f;

        rectTransform.anchoredPosition = (cam.WorldToScreenPoint(hotspotPosition) / orthoScaling).RoundComponents().ToVector2();
        rectTransform.localScale = Vector3.one / orthoScaling;

        // First match wins: icon setup; default setup when the position is not forced, only one
        // hotspot shows and a menu hides scene highlights; the highlight's
        // TextPositionRectTransform; else its TextPositionTransform.
        if (iconExists)
            SetPosition(defaultIconTextPositioning, presentation);
        else if (!Hotspot.highlight.ForceTextPosition && presentation.UseDefaultTextOffset && presentation.ShowMenuHighlightOnly)
            SetPosition(defaultPositioning, presentation);
        else if (Hotspot.highlight.TextPositionRectTransform != null)
            SetPosition(new RectPositioning(Hotspot.highlight.TextPositionRectTransform), presentation);
        else
        {
            // No text position of its own while scene highlights are hidden by a menu
            if (presentation.ShowMenuHighlightOnly) return false;

            // Local position becomes canvas units: (0.5, 1) gives (10, 20).
            RectPositioning def = new RectPositioning(defaultPositioning, Hotspot.highlight.TextPositionTransform.localPosition.ToVector2() * HotspotAutoLayout.CanvasScaling);

            SetPosition(def, presentation);
        }

        // Syncs the collider at once instead of waiting for the next frame.
        Update();

        return true;
    }
    private void SetPosition(RectPositioning rectPositioning, HighlightPresentation presentation)
    {
        var tt = Text.rectTransform;

        tt.anchorMin = rectPositioning.anchorMin;
        tt.anchorMax = rectPositioning.anchorMax;
        tt.pivot = rectPositioning.pivot;
        tt.anchoredPosition = rectPositioning.anchoredPosition;

        // Clamped now and once more in the next OnGUI Layout event.
        if (presentation.IsSelected && presentation.ClampTextToEdge)
        {
            UpdateTextPosition(Text, transform.position);
            updateTextNextLateUpdate = true;
        }
    }

    /// <summary>
    /// The fade-out starts from full alpha whatever the current value, since a new Fade(false)
    /// begins at 1.
    /// </summary>
    public void Hide()
    {
        if (fadeRoutine != null)
            StopCoroutine(fadeRoutine);

        fadeRoutine = StartCoroutine(Fade(false));
    }
    public void HideInstant()
    {
        // Clears the selected sorting, then deactivation runs OnDisable.
        canvasElement.overrideSorting = false;
        gameObject.SetActive(false);
    }

    private void OnGUI()
    {
        // Clamp if text position is far up or down and goes offscreen
        if (updateTextNextLateUpdate && UnityEngine.Event.current.type == EventType.Layout)
        {
            UpdateTextPosition(Text, transform.position);
            updateTextNextLateUpdate = false;
        }
    }

    /// <summary>
    /// Moves the text to Utility.GetScreenClampedPosition with z raised by 1, then rounds anchored
    /// x and restores anchored y to its value before the call, so only the horizontal part of the
    /// clamp is kept.
    /// </summary>
    public static void UpdateTextPosition(Text text, Vector3 parentPosition)
    {
        RectTransform textRect = text.rectTransform;

        // If we modified(clamped) the anchor postion both mathf.round were usnecessary
        // But since on screen everything is 1:1 it just works
        var oldYPos = textRect.anchoredPosition.y;
        textRect.position = Utility.GetScreenClampedPosition(text, parentPosition) + new Vector3(0f, 0f, 1f);
        textRect.anchoredPosition = new Vector2(Mathf.Round(textRect.anchoredPosition.x), oldYPos);
    }

    /// <summary>
    /// Runs each frame and directly from Connect; the collider's size and offset follow the text
    /// rect.
    /// </summary>
    private void Update()
    {
        textCollider.size = textRect.sizeDelta;
        textCollider.offset = textRect.localPosition;
    }
    /// <summary>
    /// Alpha moves linearly over FadeTime, e.g. 0.1 s in gives 0.5 either way; after the loop it is
    /// set exactly to 1 or 0, and a fade-out ends by deactivating the object.
    /// </summary>
    private IEnumerator Fade(bool fadeIn)
    {
        var startTime = Time.time;

        while (Time.time - startTime <= FadeTime)
        {
            var alpha = (Time.time - startTime) / FadeTime;

            if (!fadeIn)
                alpha = 1f - alpha;

            SetAlpha(alpha);

            yield return null;
        }

        SetAlpha(fadeIn ? 1 : 0);
        fadeRoutine = null;

        if (!fadeIn)
        {
            HideInstant();
        }
    }
    private void SetAlpha(float alpha)
    {
        canvasGroup.alpha = alpha;
    }

    private void OnDisable()
    {
        // A fade cut short by disabling leaves alpha at 0, so the next enable starts invisible.
        if (fadeRoutine != null)
        {
            StopCoroutine(fadeRoutine);
            fadeRoutine = null;
            SetAlpha(0);
        }
    }

    //Not used
    private Vector2 SceneToMenuPosition(Vector3 scenePosition)
    {
        return scenePosition.ToVector2() * HotspotAutoLayout.CanvasScaling + new Vector2(428, 240) / 2f;
    }
}
