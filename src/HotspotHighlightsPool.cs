/*
 * Keeps one HotspotHighlight per shown hotspot and reuses their objects. Show takes a
 * HighlightsPresentation, tells SetupUIRenderCam whether to use the scroll camera depending on
 * menus, hides highlights whose hotspots are no longer listed, and builds a HighlightPresentation
 * per listed hotspot before connecting an existing or pooled highlight to it. usedHighlights holds
 * highlights bound to a hotspot; freeHighlights holds every instance created, and any inactive one
 * is free. Entering the paused state hides everything at once, and Show does nothing while paused.
 */
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;

/// <summary>
/// Settings for one highlight, read by HotspotHighlight.Connect.
/// </summary>
public class HighlightPresentation
{
    public Hotspot Hotspot;
    public Color Color;
    public Sprite Icon;
    public float IconTransparency;
    /// <summary>
    /// True while an open menu hides room hotspot highlights.
    /// </summary>
    public bool ShowMenuHighlightOnly;
    public bool UseDefaultTextOffset;
    public bool Instant;
    public bool ShowText;
    public bool ShowCombine;
    public bool SkipFadeDelay;
    public bool IsSelected;
    public bool ClampTextToEdge;
}

[System.Serializable]
public class AimIcons
{
    public Sprite Normal;
    public Sprite Select;
}
public class HotspotHighlightsPool : MonoBehaviour
{
    private readonly List<HotspotHighlight> usedHighlights = new List<HotspotHighlight>();
    /// <summary>
    /// Holds every instance ever created, in use or not; GetFreeHighlight takes only inactive ones,
    /// so a highlight still fading out is not reused.
    /// </summary>
    private readonly List<HotspotHighlight> freeHighlights = new List<HotspotHighlight>();
    public GameObject HotspotHighlightTemplate;
    public Color NormalColor;
    public Color UnselectedColor;
    public Color SelectedColor;
    public float UnselectedTransparency;
    public float TriggerIconTransparency;
    public AimIcons LookAt;
    public AimIcons WalkTo;
    public Sprite InventoryCombine;
    /// <summary>
    /// Set in Show and read by HotspotHighlight to pick its camera.
    /// </summary>
    public static bool UseScrollCam { get; private set; }
    private Transform highlightsRoot;
    private SetupUIRenderCam setupRenderCam;

    public void OnEnable()
    {
        // New highlight instances are parented under the Pool child.
        highlightsRoot = transform.Find("Pool");

        if (setupRenderCam == null)
        {
            setupRenderCam = GetComponent<SetupUIRenderCam>();
        }

        EventManager.OnEnterGameState += OnStateChanged;
    }
    public void OnDisable()
    {
        EventManager.OnEnterGameState -= OnStateChanged;
    }

    private void OnStateChanged(AC.GameState gamestate)
    {
        // Checks the current state rather than the passed one; pausing hides every highlight
        // instantly.
        if (KickStarter.stateHandler.gameState == GameState.Paused)
            HideAll();
    }

    public void Show(HighlightsPresentation presentation)
    {
        //Keep the highlights as they are while the game is paused
        if(KickStarter.stateHandler.gameState == GameState.Paused)
        {
            return;
        }

        if (!presentation.NoCamChange)
        {
            var previosUseScrollCam = UseScrollCam;
            // The scroll camera is used unless a menu hides room highlights.
            UseScrollCam = !KickStarter.playerMenus.AnyMenuHidesRoomHighlights();

            setupRenderCam.MoveToCamera(UseScrollCam);

            //If there's a scroll camera which the player can control and we don't have any hotspots to show
            //then, if we switched from using scoll cam to not do so instantly and don't play animation
            //(NoCamChange means that the highlights will be visible later)
            if (!UseScrollCam && previosUseScrollCam != UseScrollCam &&
                Cameras.GetCamScroll() != null && presentation.All.Count == 0)
                presentation.Instant = true;
        }

        HideNoLongerVisible(presentation);
        ShowHotspots(presentation);
    }

    private void HideAll()
    {
        // Deactivates every instance, in use or not, since freeHighlights holds all of them.
        foreach (var free in freeHighlights)
        {
            free.HideInstant();
        }

        // Hide removes the entry, so taking index 0 until empty visits each one.
        while (usedHighlights.Count > 0)
        {
            var used = usedHighlights[0];
            Hide(used, true);
        }
    }
    public void Hide(Hotspot hotspot, bool instant = false)
    {
        // SingleOrDefault expects at most one highlight per hotspot; Show keeps that by
        // reconnecting a shown one instead of taking another.
        var used = usedHighlights.SingleOrDefault(x => x.Hotspot == hotspot);

        if (used != null)
        {
            Hide(used, instant);
        }
    }
    private void HideNoLongerVisible(HighlightsPresentation presentation)
    {
        // The index only advances when the highlight stays, since Hide removes the current entry
        // and shifts the rest down.
        for (int i = 0; i < usedHighlights.Count;)
        {
            var used = usedHighlights[i];

            if (!presentation.All.Contains(used.Hotspot))
            {
                Hide(used, presentation.Instant);
            }
            else
            {
                i++;
            }
        }
    }

    private void ShowHotspots(HighlightsPresentation presentation)
    {
        // One instance serves every hotspot and Connect reads it at once; Icon and
        // IconTransparency are only written in the icon branch, chosen once per call, so otherwise
        // they keep their defaults.
        var presentationInstance = new HighlightPresentation
        {
            ShowMenuHighlightOnly = AreSceneHighlightsHidden(),

            //Only use normal text offset if we have just one highlight
            //otherwise whe might need to use custom one for positoning text
            //Or we move to a menu and all highlights are hidden
            UseDefaultTextOffset = presentation.All.Count == 1,
            Instant = presentation.Instant,
            ClampTextToEdge = !presentation.IsShowingAll
        };

        foreach (var hotspot in presentation.All)
        {
            presentationInstance.Hotspot = hotspot;
            presentationInstance.Color = SelectedColor;
            presentationInstance.ShowText = true;
            presentationInstance.ShowCombine =
                (KickStarter.runtimeInventory.SelectedItem != null) &&
                !hotspot.ignoreInventoryItemsWithController &&
                !presentation.IsShowingAll;
            presentationInstance.SkipFadeDelay = presentation.SkipFadeDelay || hotspot == presentation.PlayerMovingTo;

            var isMoving = presentation.PlayerMovingTo == hotspot;
            // Selected means being the selected hotspot or the one the player is moving to.
            presentationInstance.IsSelected = presentation.Selected == hotspot | isMoving;

            if (VariantSelection.Variant != 0 && presentation.ShowIcons)
            {
                var single = presentation.All.Count == 1;
                presentationInstance.Icon = GetIcon(hotspot, presentationInstance.IsSelected);

                // A lone hotspot not being walked to uses the trigger transparency; among several,
                // the selected icon is opaque and the rest use UnselectedTransparency.
                if (single && !isMoving)
                {
                    presentationInstance.IconTransparency = TriggerIconTransparency;
                }
                else
                {
                    presentationInstance.IconTransparency = presentationInstance.IsSelected ? 1 : UnselectedTransparency;
                }

                // With icons, text shows only for the selected one of several hotspots or the one
                // being moved to; a lone hotspot shows just its icon unless the player moves to
                // it.
                presentationInstance.ShowText = (presentationInstance.IsSelected && !single) || isMoving;
            }
            else
            {
                // Without icons, others turn UnselectedColor only when some hotspot is selected;
                // with none selected all keep SelectedColor.
                if (!presentationInstance.IsSelected && presentation.Selected != null)
                {
                    presentationInstance.Color = UnselectedColor;
                }
            }

            Show(presentationInstance);
        }
    }

    /// <summary>
    /// Priority: combine icon when selected with an item held and the hotspot not ignoring items;
    /// then the hotspot's custom controller icon when selected; then the WalkTo pair if the first
    /// use button walks, else LookAt.
    /// </summary>
    private Sprite GetIcon(Hotspot hotspot, bool isSelected)
    {
        if (isSelected && (KickStarter.runtimeInventory.SelectedItem != null && !hotspot.ignoreInventoryItemsWithController))
            return InventoryCombine;

        if (isSelected && hotspot.customControllerIcon != null)
            return hotspot.customControllerIcon;

        var icons = LookAt;
        var button = hotspot.useButtons.FirstOrDefault();
        if (button != null && (button.playerAction == PlayerAction.WalkTo || button.playerAction == PlayerAction.WalkToMarker))
            icons = WalkTo;

        if (!isSelected)
            return icons.Normal;

        return icons.Select;
    }

    private void Show(HighlightPresentation presentation)
    {
        // A highlight already showing this hotspot is reconnected, so it does not fade again.
        var shownHighlight = GetShownHighlight(presentation.Hotspot);

        if (shownHighlight != null)
        {
            shownHighlight.Connect(presentation);
        }
        else if (presentation.Hotspot.highlight != null)
        {
            var newFree = GetFreeHighlight();
            // If Connect returns false the instance stays inactive and free for the next request.
            if (newFree.Connect(presentation))
            {
                newFree.gameObject.SetActive(true);
                usedHighlights.Add(newFree);
            }
        }
    }

    private HotspotHighlight GetFreeHighlight()
    {
        var freeHotspotHighlight = freeHighlights.FirstOrDefault(x => !x.gameObject.activeSelf);

        if (freeHotspotHighlight == null)
        {
            // New instances are deactivated at once, so every returned highlight is inactive and
            // is connected before activation.
            freeHotspotHighlight = Instantiate(HotspotHighlightTemplate, highlightsRoot).GetComponent<HotspotHighlight>();
            freeHighlights.Add(freeHotspotHighlight);
            freeHotspotHighlight.gameObject.SetActive(false);
        }

        return freeHotspotHighlight;
    }
    private void Hide(HotspotHighlight used, bool instant)
    {
        // Kept in freeHighlights without duplicates; it becomes reusable once its object goes
        // inactive.
        if (!freeHighlights.Contains(used))
            freeHighlights.Add(used);
        usedHighlights.Remove(used);

        if (instant)
            used.HideInstant();
        else
            used.Hide();

    }
    /// <summary>
    /// True when any enabled menu that is not fading out hides room hotspot highlights.
    /// </summary>
    private bool AreSceneHighlightsHidden(Menu menuToIgnore = null)
    {
        return PlayerMenus.GetMenus(true).Any(x =>
            (x != menuToIgnore) && x.IsEnabled() &&
            !x.IsFadingOut() && x.hidesRoomHotspotHighlights);
    }
    private HotspotHighlight GetShownHighlight(Hotspot hotspot)
    {
        return usedHighlights.SingleOrDefault(used => used.Hotspot == hotspot);
    }
}
