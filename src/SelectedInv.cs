/*
 * Shows the selected inventory item as an image that slides from the bag position up to its own
 * resting height while fading in, and slides back while fading out. Show and Hide go through Move,
 * which runs SelectRoutine, or queues the entry for OnEnable when the object is inactive. While
 * visible and not sliding, Update fades between full and dimmed alpha depending on whether
 * hotspots are detected or the Inventory menu is on. Move sets the runtime inventory's animating
 * flag and SetEndAlpha clears it. targetY and targetAlpha are shared so that OnDisable can snap to
 * the end state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Runtime.CompilerServices;
using HeathenEngineering.UIX;
using AC;

public class SelectedInv : MonoBehaviour
{
    public RectTransform InventoryBagPosition ;
    /// <summary>
    /// Read on every use, so the slide follows the bag if it moves. SetCurrentY also takes its X
    /// from here.
    /// </summary>
    Vector3 StartPosition => InventoryBagPosition.anchoredPosition;

    const float selectDuration = 0.5f;
    const float highlightDuration = .25f;
    RectTransform rectTransform;
    Image image;
    private ControllerButtonIcon controllerButtonIcon;
    private float endY;

    private float initialAlpha;
    private Coroutine selectRoutine;
    static float notHighlightedAlpha = .5f;
    private Coroutine highlightUsableRoutine;

    bool isVisible;
    bool isHighlighted;

    bool isEnabled;

    bool queuedEnter;

    public AudioClip m_InvSelectSound;

    private float targetAlpha;
    private float targetY;

    public bool IsEnabled
    {
        get => isEnabled;
        set
        {
            isEnabled = value;
            // Reapplies alpha at once, so disabling the bag dims a visible icon to 0.5 straight
            // away.
            SetEndAlpha(initialAlpha);
        }
    }

    public bool IsMoving => selectRoutine != null;

    public void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        // The designed Y is kept as the resting height before the image is moved down to the bag.
        endY = rectTransform.anchoredPosition.y;
        SetCurrentY(StartPosition.y);

        image = GetComponent<Image>();
        initialAlpha = image.color.a;
        image.SetAlpha(0);
        controllerButtonIcon = GetComponentInChildren<ControllerButtonIcon>();
    }

    private void SetCurrentY(float newY)
    {
        rectTransform.anchoredPosition = StartPosition.WithY(newY);
    }

    public void Update()
    {
        // No highlight fade starts during a slide, so the two routines never set alpha at the same
        // time.
        if (selectRoutine != null) return;

        if (isVisible && highlightUsableRoutine == null)
        {
            bool hotspotsAreUsable = KickStarter.player.hotspotDetector.GetAllDetectedHotspots().Length != 0;
            hotspotsAreUsable = hotspotsAreUsable || PlayerMenus.GetMenuWithName("Inventory").IsEnabled();
            if (hotspotsAreUsable != isHighlighted)
            {
                float targetAlpha = hotspotsAreUsable ? initialAlpha : notHighlightedAlpha;
                highlightUsableRoutine = StartCoroutine(AnimateHighlightFade(targetAlpha));
                isHighlighted = hotspotsAreUsable;
            }
        }
    }

    public void OnEnable()
    {
        EventManager.OnInventoryDeselect += Deselected;
        EventManager.OnBeforeLoading += SaveLoading;

        // Only a queued entry is replayed here. A queued exit was already applied in Move by
        // setting alpha to 0.
        if (queuedEnter)
        {
            selectRoutine = StartCoroutine(SelectRoutine(queuedEnter));
            queuedEnter = false;
        }
    }

    public void OnDisable()
    {
        EventManager.OnInventoryDeselect -= Deselected;
        EventManager.OnBeforeLoading -= SaveLoading;

        if (selectRoutine != null)
        {
            StopCoroutine(selectRoutine);
            selectRoutine = null;
            // A slide cut short by disabling jumps straight to its end position and alpha.
            SetEndAlpha(targetAlpha);
            SetCurrentY(targetY);
            controllerButtonIcon.ResetAlphaOverride();
        }
        if(highlightUsableRoutine != null)
        {
            StopCoroutine(highlightUsableRoutine);
            highlightUsableRoutine = null;
        }
        if (image != null)
        {
            // Disabled while visible, the icon rests at the dim alpha, and Update fades it up
            // again if hotspots are usable.
            image.SetAlpha(isVisible ? notHighlightedAlpha : 0);
            isHighlighted = false;
        }
    }

    void SaveLoading(SaveFile savefile)
    {
        // A load drops any pending entry so the icon does not slide in afterwards.
        queuedEnter = false;
    }

    public void Show(InvItem selectedItem)
    {
        Move(true, selectedItem);
    }

    public void Hide()
    {
        Move(false);
    }

    void Move(bool enter, InvItem selectedItem = null)
    {
        if (selectedItem != null)
        {
            // The sprite is swapped even when the icon is already visible, so a new selection
            // changes the image without replaying the slide.
            image.sprite = CreateSprite(selectedItem.tex);
        }

        // Repeated calls in the same direction return here, before the sound plays or the
        // animating flag is set.
        if (isVisible == enter)
        {
            return;
        }

        if(enter)
        {
            KickStarter.sceneSettings.defaultSound.ChangeRelativeVolume(0.05f, 0);
            KickStarter.sceneSettings.PlayDefaultSound(m_InvSelectSound, false);
        }
        isVisible = enter;

        //Stop runtime inventory from overwriting this while it's animating.
        KickStarter.runtimeInventory.SetSelectedAnimating(true);
        
        // Restarting mid-slide stays smooth because SelectRoutine resumes from the current Y.
        if (selectRoutine != null)
        {
            StopCoroutine(selectRoutine);
            selectRoutine = null;
        }


        if (gameObject.activeSelf)
        {
            selectRoutine = StartCoroutine(SelectRoutine(enter));
        }
        else
        {
            queuedEnter = enter;
            if (!queuedEnter)
            {
                SetEndAlpha(0);
            }
        }
    }

    static Sprite CreateSprite(Texture selectedItemTex)
    {
        Texture2D tex = (Texture2D) selectedItemTex;
        // Uses the whole texture, a center pivot and 100 pixels per unit. The cast requires a
        // Texture2D.
        return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100f);
    }

    IEnumerator SelectRoutine(bool enter)
    {
        float getPercentage(ref SelectTiming state) => (Time.time - state.startTime + state.alreadyElapsed) / selectDuration;

        float startY;
        float startAlpha;
        if (enter)
        {
            startY = InventoryBagPosition.anchoredPosition.y;
            targetY = endY;
            startAlpha = 0f;
            targetAlpha = initialAlpha;
        }
        else
        {
            startY = endY;
            targetY = InventoryBagPosition.anchoredPosition.y;
            startAlpha = initialAlpha;
            targetAlpha = 0;
        }
        SelectTiming timing;
        // Converts the current Y into time already spent on this path. Example: start 0, target
        // 100 and current 25 give 0.25 × 0.5 = 0.125 s, so the first frame sits at 25% and 0.375 s
        // remain.
        timing.alreadyElapsed = ((rectTransform.anchoredPosition.y - startY) / (targetY - startY)) * selectDuration;
        timing.startTime = Time.time;

        while (getPercentage(ref timing) <= 1)
        {
            float pct = getPercentage(ref timing);
            SetCurrentY(Mathf.Lerp(startY, targetY, pct));
            float newAlpha = Mathf.Lerp(startAlpha, targetAlpha, pct);
            image.SetAlpha(newAlpha);
            controllerButtonIcon.OverrideAlpha(newAlpha);
            yield return null;
        }

        selectRoutine = null;
        // The last frame can stop short of 100%, so alpha is set to its exact end value here,
        // which also clears the animating flag.
        SetEndAlpha(targetAlpha);
        controllerButtonIcon.ResetAlphaOverride();
        yield break;
    }

    void Deselected(InvItem invItem)
    {
        Hide();
    }

    IEnumerator AnimateHighlightFade(float targetAlpha)
    {
        float getPercentage(ref HighlightTiming state) => (Time.time - state.startTime) / highlightDuration;

        HighlightTiming timing;
        timing.startTime = Time.time;

        // Fades from whatever alpha is current, over 0.25 s.
        float startAlpha = image.color.a;
        while (getPercentage(ref timing) <= 1)
        {
            float pct = getPercentage(ref timing);
            image.SetAlpha(Mathf.Lerp(startAlpha, targetAlpha, pct));
            yield return null;
        }

        highlightUsableRoutine = null;
        SetEndAlpha(targetAlpha);
        yield break;
    }

    void SetEndAlpha(float targetAlpha)
    {
        if(image == null)
        {
            return;
        }

        // Visibility and the enabled flag override the requested alpha: a hidden icon gets 0 and a
        // disabled one gets a fixed 0.5.
        if (!isVisible)
        {
            image.SetAlpha(0);
        }else if (!isEnabled)
        {
            image.SetAlpha(.5f);
        }
        else
        {
            image.SetAlpha(targetAlpha);
        }
        KickStarter.runtimeInventory.SetSelectedAnimating(false);
    }

    struct SelectTiming
    {
        public float startTime;
        public float alreadyElapsed;
    }

    struct HighlightTiming
    {
        public float startTime;
    }
}
