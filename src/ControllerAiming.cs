/*
 * Runs controller aiming and hotspot highlighting every frame. When interaction is allowed, Update
 * calls FocusAimTexts. It places the aim widget at the player and fills a HighlightsPresentation.
 * The stick direction picks a hotspot through UpdateCakeSliceAim; with no stick input, the nearest
 * detected hotspot is picked by navmesh distance. The presentation is then shown, and the
 * InteractionA button uses the choice. A static list of hotspots registered by menus is
 * highlighted separately while their menus are visible. Start must run before the aim menu is
 * used, and hasStarted guards code that OnEnable can reach before Start.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using Rewired;
using System.Linq;

public class ControllerAiming : MonoBehaviour
{
    /// <summary>
    /// Pairs a hotspot with the menu whose canvas registered it. Equality looks only at the
    /// hotspot, so list lookups with a bare Hotspot find the entry whatever its owningMenu is.
    /// </summary>
    private class MenuHotspotHighlight
    {
        public Hotspot hotspot;
        public Menu owningMenu;

        /// <summary>
        /// Lets a plain Hotspot be passed to List.Contains or Remove; the temporary entry has no
        /// menu.
        /// </summary>
        public static implicit operator MenuHotspotHighlight(Hotspot h) => new MenuHotspotHighlight {hotspot = h, owningMenu = null};

        public override bool Equals(object obj)
        {
            var o_type = obj.GetType();
            if (o_type == typeof(Hotspot))
            {
                return (Hotspot) obj == hotspot;
            } else if (o_type == GetType()){
                return ((MenuHotspotHighlight)obj).hotspot == hotspot;
            }

            return false;
        }

        /// <summary>
        /// Hashes the hotspot alone, matching the hotspot-only equality above.
        /// </summary>
        public override int GetHashCode() => hotspot == null ? 0 : hotspot.GetHashCode();
    }

    #region Variables

    /// <summary>
    /// Both this value and MaxDistanceInDegrees go straight to the HotspotSelector built in
    /// UpdateCakeSliceAim.
    /// </summary>
    public float MinSliceSizeInDegrees;
    public float MaxDistanceInDegrees;

    /// <summary>
    /// A higher number means that focussed hotspot get a larger priority.
    /// It will be chosen as focussed even when it's not the closest
    /// </summary>
    public float PriorityWeight;

    /// <summary>
    /// Set in Start from the ControllerAim menu canvas. Until then AimParent is null, and Update
    /// returns at once.
    /// </summary>
    private AimComponents aimComponents;

    private GameObject AimParent => aimComponents?.AimParent;

    public static bool UsingController => KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController;

    private static bool IsShowingInventory {
        get
        {
            var inventoryMenu = PlayerMenus.GetMenuWithName("Inventory");
            return inventoryMenu != null && inventoryMenu.IsEnabled() && !inventoryMenu.IsFadingOut();
        }
    }

    private static bool IsShowingVirtualKeyboard => PlayerMenus.IsMenuEnabled("VirtualKeyboard");

    /// <summary>
    /// Every condition must hold: controller input, no inventory, notebook or virtual keyboard
    /// showing, and a normal game state that accepts interaction.
    /// </summary>
    private static bool CanInteract => UsingController
                                        && !IsShowingInventory
                                        && KickStarter.stateHandler.gameState == GameState.Normal
                                        && KickStarter.stateHandler.CanInteract()
                                        && !Notebook.WaitingToOpenNotebook
                                        && !Notebook.IsNotebookOpen()
                                        && !IsShowingVirtualKeyboard;

    /// <summary>
    /// Aiming also needs either the g_bDanger global to be true or movement to be on, and no scene
    /// load in progress.
    /// </summary>
    private static bool CanInteractAim => CanInteract
                                          && (GlobalVariables.GetBooleanValue("g_bDanger", true) || !KickStarter.stateHandler.MovementIsOff)
                                          && !KickStarter.sceneChanger.IsLoading();

    private bool hasStarted;
    private Hotspot selected;
    /// <summary>
    /// Set when FocusAimTexts shows highlights and cleared after UpdateHotspotHighlightVisibility
    /// hides them, so HideAll runs once per loss of interaction rather than every frame.
    /// </summary>
    private bool isShowingHotspots;
    private Menu controllerAimMenu;

    #endregion


    #region UnityStartupFunctions


    /// <summary>
    /// Must run before any aim call, because the menu and aimComponents found here are used without
    /// null checks in FocusAimTexts.
    /// </summary>
    private void Start()
    {
        controllerAimMenu = PlayerMenus.GetMenuWithName("ControllerAim");
        aimComponents = controllerAimMenu.RuntimeCanvas.GetComponentInChildren<AimComponents>();
        hasStarted = true;
    }

    private void OnEnable()
    {
        // On first enable this runs before Start: hasStarted is false and AimParent is null, so
        // the call does nothing until later input changes.
        OnInputChanged(KickStarter.settingsManager.inputMethod);
        RewiredInputListener.InputMethodChanged += OnInputChanged;
    }

    private void OnDisable()
    {
        RewiredInputListener.InputMethodChanged -= OnInputChanged;
    }

    #endregion

    #region MenuHotspotHighlights

    /// <summary>
    /// Static, so registrations outlive any instance; only the unregister methods shrink it.
    /// </summary>
    private static List<MenuHotspotHighlight> lMenuHotspotHighlights = new List<MenuHotspotHighlight>();

    /// <summary>
    /// Each hotspot is added once. Its menu is found from the canvas, or left null without
    /// playerMenus, and an entry with a null menu is never drawn by UpdateMenuHighlights.
    /// </summary>
    public static void RegisterMenuHotspot(Hotspot _hotspot, Canvas _canvas)
    {
        if (!lMenuHotspotHighlights.Contains(_hotspot))
        {
            lMenuHotspotHighlights.Add(new MenuHotspotHighlight
            {
                hotspot = _hotspot,
                owningMenu = KickStarter.playerMenus != null ? KickStarter.playerMenus.GetMenuWithCanvas(_canvas) : null
            });
        }
    }
    public static void UnRegisterMenuHotspot(Hotspot _hotspot)
    {
        if (lMenuHotspotHighlights.Contains(_hotspot))
        {
            // The Hotspot converts to a temporary entry, and the hotspot-only equality lets Remove
            // find the stored one.
            lMenuHotspotHighlights.Remove(_hotspot);
            if (lMenuHotspotHighlights.Count == 0)
            {
                // When the last menu hotspot leaves, an empty presentation with NoCamChange
                // replaces the menu highlights.
                KickStarter.hotspotHighlights.Show(new HighlightsPresentation {NoCamChange = true});
            }
        }
    }

    public static void UnregisterAllHotspots()
    {
        lMenuHotspotHighlights.Clear();
    }

    public static bool IsDisplayingMenuHotspots() => lMenuHotspotHighlights.Count > 0;
    public static void SnapUpdateMenuHighlights()
    {
        // Hides everything instantly, then redraws with Instant set so the menu highlights appear
        // without a transition.
        if (!CanInteract) return;
        KickStarter.hotspotHighlights.HideAll(true);
        UpdateMenuHighlights(true);
    }

    /// <summary>
    /// Skips the CanInteract check when forced. Only hotspots that are on, in an enabled menu that
    /// is not fading out, are drawn. The one the UI event system is selecting becomes Selected.
    /// </summary>
    private static void UpdateMenuHighlights(bool _bForceSnap = false)
    {
        if (!CanInteract && !_bForceSnap)
        {
            if (lMenuHotspotHighlights.Count > 0)
            {
                // Animated hide, and only when menu hotspots exist, so nothing else is hidden
                // needlessly.
                KickStarter.hotspotHighlights.HideAll(false);
            }
            return;
        }

        var presentation = new HighlightsPresentation
        {
            ShowIcons = true,
            Instant = _bForceSnap,
            SkipFadeDelay = true
        };

        foreach (var highlight in lMenuHotspotHighlights)
        {
            var hotspot = highlight.hotspot;
            if (hotspot && hotspot.IsOn())
            {
                var menu = highlight.owningMenu;
                if (menu != null && menu.IsEnabled() && !menu.IsFadingOut())
                {
                    if (KickStarter.playerMenus.IsEventSystemSelectingObject(hotspot.gameObject))
                    {
                        presentation.AddSelected(hotspot);
                    }
                    else
                    {
                        presentation.Add(hotspot);
                    }
                }
            }
        }
        
        // need to manually set it otherwise label won't show
        if (presentation.All.Count == 1)
        {
            // Copies Selected, which stays null if the single hotspot is not the event-system
            // selection.
            presentation.PlayerMovingTo = presentation.Selected;
        }
        
        // An empty presentation is never shown, so earlier highlights stay as they are.
        if (presentation.All.Count > 0)
        {
            KickStarter.hotspotHighlights.Show(presentation);       
        }
    }

    #endregion


    #region Update


    /// <summary>
    /// Order matters: stale highlights are hidden first, then aim is shown or turned off, and menu
    /// highlights are drawn last unless the built-in hotspot display is active.
    /// </summary>
    private void Update()
    {
        if (AimParent == null) return;
      
        UpdateHotspotHighlightVisibility();
        if (CanInteractAim && !KickStarter.playerInput.IsShowingHotspots)
        {
            FocusAimTexts();
        }
        else
        {
            TurnOffAim();
        }

        // only draw if hotspot highlights not already showing
        if (!KickStarter.playerInput.IsShowingHotspots)
        {
            UpdateMenuHighlights();
        }
    }

    #endregion


    #region InputEvents


    private void OnInputChanged(InputMethod newMethod)
    {
        // This forces system to re-check if it needs to hide-show itself
        UpdateHotspotHighlightVisibility();
        
        // Leaving controller mode hides the aim menu; the null check covers calls made before
        // Start.
        if (!UsingController && AimParent != null)
        {
            TurnOffAim();
        }
        
    }

    private void UpdateHotspotHighlightVisibility()
    {
        // breaks things if this is forced to run before start!
        if (!hasStarted) return;
        // Hides only if this component showed highlights and the built-in hotspot display is not
        // using them.
        if (!CanInteract && !KickStarter.playerInput.IsShowingHotspots && isShowingHotspots)
        {
            KickStarter.hotspotHighlights.HideAll(false);
            isShowingHotspots = false;
        }
    }

    private void FocusAimTexts()
    {
        isShowingHotspots = true;
        AimParent.transform.position = KickStarter.player.transform.position.WithZ(0f);

        var presentation = new HighlightsPresentation
        {
            ShowIcons = true,
            PlayerMovingTo = KickStarter.playerInteraction.GetHotspotMovingTo()
        };
        
        // While the player walks to a hotspot, that hotspot is the selection. UpdateCakeSliceAim
        // then clears selected and hides the aim, so a button press does nothing until the walk
        // ends.
        if (presentation.PlayerMovingTo != null)
        {
            presentation.AddSelected(presentation.PlayerMovingTo);
            UpdateCakeSliceAim(presentation);
        }
        else
        {
            var allHotspots = KickStarter.player.hotspotDetector.GetAllDetectedHotspots();
            // With no stick input, the fallback ranks hotspots by the squared distance from the
            // widget to the nearest navmesh point toward each one, less PriorityWeight for
            // prioritized ones. Example: squared distances 9 and 4 with the first prioritized and
            // weight 6 give 3 and 4, so the first wins.
            if (!UpdateCakeSliceAim(presentation))
            {
                var navMesh = KickStarter.sceneSettings.navMesh;
                var center = AimParent.transform.position.ToVector2();
                var closest = allHotspots
                    .OrderBy(x => (navMesh.GetClosestNavMeshPointToTarget(x, center) - center).sqrMagnitude - (x.prioritized ? PriorityWeight : 0f))
                    .FirstOrDefault();
                
                if (closest != null)
                {
                    selected = closest;
                }

                // In the CakeSlice variant the fallback choice is not highlighted, but it stays in
                // selected and the button still uses it.
                if (VariantSelection.Variant != AimVariant.CakeSlice && selected != null)
                {
                    presentation.AddSelected(selected);
                }
            }
        }
        
        KickStarter.hotspotHighlights.Show(presentation);

        if (KickStarter.playerInput.InputGetButtonDown("InteractionA") && selected != null)
        {
            UseHotspot(selected);
        }
    }

    /// <summary>
    /// Returns true and picks a hotspot when the stick is outside its deadzone and the player is
    /// not walking to a hotspot. Otherwise it clears selected, hides the aim and returns false.
    /// </summary>
    private bool UpdateCakeSliceAim(HighlightsPresentation presentation)
    {
        Vector2 aim = GetAim();
        if (aim.magnitude > 0f && presentation.PlayerMovingTo == null)
        {
            aim = aim.normalized;
            // Angle from the aim to straight up, positive counter-clockwise: up gives 0, right
            // gives 90 and left gives -90.
            float arrowRotation = Vector2.SignedAngle(aim, Vector2.up);
            
            TurnOnAim();
            aimComponents.ArrowRotation.SetRotation(arrowRotation);
            float uiScaling = UIScaling;
            AimParent.transform.localScale = new Vector3(uiScaling, uiScaling, 1f);
            Vector2 center = AimParent.transform.position.ToVector2();
            List<Hotspot> hotspots = KickStarter.player.hotspotDetector.GetAllDetectedHotspots()
                .Where(x => x.highlight != null)
                .ToList();
            var selector = new HotspotSelector(MinSliceSizeInDegrees, MaxDistanceInDegrees);

            // Hotspots in the deadzone can't be chosen, but all hotspots with a highlight are
            // still drawn below.
            selected = selector.GetSelected(DeadzoneIgnore(hotspots, center), center, arrowRotation);
                
            Vector3 playerPosition = KickStarter.player.transform.position;
            // Turns the player toward the stick only when idle, so pathing and turning are not
            // interrupted.
            if (!KickStarter.player.IsPathfinding() && !KickStarter.player.IsTurning() && KickStarter.player.GetMoveSpeed() <= 0.001f)
            {
                Vector3 lookDir = AdvGame.GetScreenDirection(playerPosition, playerPosition + aim.ToVector3());
                KickStarter.player.SetLookDirection(lookDir, true);
            }
            
            presentation.All.AddRange(hotspots);
            if (selected != null) presentation.AddSelected(selected);
            
            aimComponents.Text.text = "";
            return true;
        }

        selected = null;
        TurnOffAim();
        return false;
    }

    private List<Hotspot> DeadzoneIgnore(IEnumerable<Hotspot> allHotspots, Vector2 center)
    {
        // The threshold is DeadzoneRadius divided by 20, measured to each highlight's position: a
        // radius of 40 ignores highlights within 2 units.
        return allHotspots.Where(x => Vector2.Distance(x.highlight.transform.position, center) >= aimComponents.DeadzoneRadius / 20f).ToList();
    }


    /// <summary>
    /// Render size over scroll size, or 1 without a scroll camera: sizes 5 and 10 scale the widget
    /// to 0.5.
    /// </summary>
    private static float UIScaling => Cameras.GetCamScroll() == null ? 1f : Cameras.GetCamRender().orthographicSize / Cameras.GetCamScroll().orthographicSize;

    private void TurnOnAim()
    {
        controllerAimMenu.TurnOn(true);
    }

    private void TurnOffAim()
    {
        controllerAimMenu.TurnOff(true);
    }

    /// <summary>
    /// Reads player 0's cursor axes and returns zero up to a magnitude of 0.2. For example, (0.1,
    /// 0.15) has a magnitude of about 0.18 and counts as no input.
    /// </summary>
    public static Vector2 GetAim()
    {
        Rewired.Player player = ReInput.players.GetPlayer(0);
        Vector2 aim = new Vector2(player.GetAxis("CursorHorizontal"), player.GetAxis("CursorVertical"));

        // Deadzone
        if (aim.magnitude > 0.2f)
        {
            return aim;
        }

        return Vector2.zero;
    }

    private static void UseHotspot(Hotspot hotspot)
    {
        // Reset inventory
        InvItem selectedItem = KickStarter.runtimeInventory.SelectedItem;
        // With no item selected, or a hotspot flagged to ignore items, the inventory selection is
        // cleared and a plain use runs; otherwise the selected item is used on the hotspot.
        if (selectedItem is null || hotspot.ignoreInventoryItemsWithController)
        {
            KickStarter.runtimeInventory.SetNull();
            KickStarter.playerInteraction.UseHotspot(hotspot);
        }
        else
        {
            KickStarter.playerInteraction.UseInventoryOnHotspot(hotspot, selectedItem.id, true);
        }
    }

    #endregion
}
