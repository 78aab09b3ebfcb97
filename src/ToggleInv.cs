/*
 * Keeps the bag button of the InGame menu and the Inventory menu in step with game state, input
 * method and the IsInvDisabled global variable. Menu, state, variable and inventory events arrive
 * through handlers registered in OnEnable. State changes end in OnEnterGameState, which starts
 * DisableInv or EnableInv as coroutines on this object. Static entry points reach the instance
 * through the InvButton element's UI button. bKeepInvUp holds the inventory up through a
 * non-Normal state, bInvActiveWhenDisabled remembers an open menu, and SetBagState updates sprite,
 * colors, SelectedInv and controller icon together.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using AC;

public class ToggleInv : MonoBehaviour
{
    public Button thisButton;
    public ControllerButtonIcon controllerButton;
    public Sprite sprBagOpen;
    public Sprite sprBagClosed;
    public Sprite sprBagDisabled;
    public AudioClip m_BagOpenSound;
    public AudioClip m_BagCloseSound;
    public SelectedInv selectedInventory;

    [HideInInspector]
    public ColorBlock NormalBlock;
    [HideInInspector]
    public ColorBlock DisabledBlock;

    /// <summary>
    /// Set when the menu was open at disable time or when a notebook dialog starts. EnableInv reads
    /// it once and then clears it.
    /// </summary>
    public bool bInvActiveWhenDisabled;

    /// <summary>
    /// Mirrors the IsInvDisabled global variable. While it is true, clicks and the Inventory button
    /// are ignored and every game state is treated as disabled.
    /// </summary>
    bool KeepInventoryDisabled;
    /// <summary>
    /// While true, OnEnterGameState leaves the inventory up in every non-Normal state except
    /// Paused. Entering Normal clears it.
    /// </summary>
    bool bKeepInvUp;

    private static AC.MenuButton InventoryMenuButton()
    {
        return PlayerMenus.GetElementWithName("InGame", "InvButton") as MenuButton;
    }

    private static AC.MenuButton SelectedInventoryButton()
    {
        return PlayerMenus.GetElementWithName("InGame", "SelectedInv") as MenuButton;
    }

    private static bool IsUsingController => KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController;

    private static AC.Menu GetInventoryMenu()
    {
        return PlayerMenus.GetMenuWithName("Inventory");
    }

    /// <summary>
    /// Returns null when the InvButton element or its UI button is absent, which turns each static
    /// entry point into a no-op.
    /// </summary>
    private static ToggleInv GetInstance()
    {
        MenuButton button = InventoryMenuButton();
        if (button && button.uiButton)
        {
            return button.uiButton.GetComponent<ToggleInv>();
        }
        return null;
    }

    public static void LockInvUntilControlResumed()
    {
        //Cutscenes can start in a Notebook dialog, and cutscene exceptions arent called if the player skips
        //before the first scene plays. skip this, and then play the animation.
        //So we double check here.
        if (Notebook.IsInDialog)
        {
            Notebook.GetInstance().ShowAfterCutscene();
        }
        ToggleInv invToggle = GetInstance();
        if (invToggle)
        {
            // Takes effect on the next OnEnterGameState call. ResetInvLock undoes it.
            invToggle.bKeepInvUp = true;
        }
    }

    public static void OnNotebookDialogStart()
    {
        ToggleInv invToggle = GetInstance();
        if (invToggle)
        {
            // Controller users have the inventory closed here, and EnableInv reopens it only for
            // non-controller input, so the flag matters only for mouse users.
            invToggle.bInvActiveWhenDisabled = true;
            if (IsUsingController && !invToggle.IsInventoryClosed())
            {
                invToggle.ClickInventoryToggle();
            }
        }
    }

    public static void ResetInvLock()
    {
        ToggleInv invToggle = GetInstance();
        // Read before clearing. If the lock was holding the inventory up in a non-Normal state,
        // the disable it skipped is applied now.
        bool wasInvLocked = invToggle && invToggle.bKeepInvUp;
        if (invToggle)
        {
            invToggle.bKeepInvUp = false;
        }
        if (wasInvLocked && KickStarter.stateHandler.gameState != GameState.Normal)
        {
            invToggle.OnEnterGameState(KickStarter.stateHandler.gameState);
        }
        if (Notebook.IsInDialog)
        {
           Notebook.GetInstance().HideUntilCutsceneFinished();
        }
    }

    void OnMenuElementClick(Menu menu, MenuElement menuElement, int slot, int buttonPressed)
    {
        if (KeepInventoryDisabled)
        {
            return;
        }

        MenuButton tempMenuButton = menuElement as MenuButton;
        if (tempMenuButton != null)
        {
            // Only clicks on this component's own button toggle the inventory.
            if (tempMenuButton.uiButton == thisButton)
            {
                ClickInventoryToggle();
            }
        }
    }

    void ClickInventoryToggle()
    {
        AC.Menu inventoryMenu = GetInventoryMenu();
        // Nothing toggles while dialog options are showing.
        if (inventoryMenu != null && KickStarter.stateHandler.gameState != GameState.DialogOptions)
        {
            Utility.TutorialTrigger("TutorialInvToggle");
            if (IsInventoryClosed())
            {
                inventoryMenu.TurnOn();
                SetBagState(sprBagOpen);
                KickStarter.sceneSettings.defaultSound.ChangeRelativeVolume(.7f, 0);
                KickStarter.sceneSettings.PlayDefaultSound(m_BagOpenSound, false);
            }
            else
            {
                inventoryMenu.TurnOff();
                KickStarter.playerMenus.SelectUIElement(null);
                // With an item still selected, the bag keeps its open sprite.
                if (KickStarter.runtimeInventory.SelectedItem == null)
                {
                    SetBagState(sprBagClosed);
                }
                KickStarter.sceneSettings.defaultSound.ChangeRelativeVolume(.2f, 0);
                KickStarter.sceneSettings.PlayDefaultSound(m_BagCloseSound, false);
            }
        }
    }

    bool IsInventoryClosed()
    {
        var inventoryMenu = GetInventoryMenu();
        // A menu that is fading out counts as closed, so a press during the fade reopens it.
        return inventoryMenu.IsOff() || inventoryMenu.IsFadingOut() || !inventoryMenu.IsEnabled();
    }

    private void Update()
    {
        if (KickStarter.stateHandler.gameState == GameState.Normal)
        {
            if (!KeepInventoryDisabled)
            {
                // The button toggles only when the bag is shown and the player carries at least
                // one item.
                if (KickStarter.playerInput.InputGetButtonDown("Inventory") && InventoryMenuButton().IsVisible && KickStarter.runtimeInventory.localItems.Count > 0)
                {
                    // IsInventoryClosed is read before the toggle, so it tells whether the menu is
                    // about to open. Movement is blocked for that case.
                    UpdateControllerInputBeforeChange(IsInventoryClosed());
                    ClickInventoryToggle();
                }
            }
            // Controller users close an open inventory by aiming, unless another menu is hiding
            // room highlights.
            if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController && !IsInventoryClosed() && !KickStarter.playerMenus.AnyMenuHidesRoomHighlights() && ControllerAiming.GetAim() != Vector2.zero)
            {
                ClickInventoryToggle();
            }
        }
    }

    private bool inventoryBlockedMovement = false;
    /// <summary>
    /// The argument means the inventory will be open. Movement is blocked only when that holds and
    /// input is keyboard or controller.
    /// </summary>
    void UpdateControllerInputBeforeChange(bool inventoryEnabled)
    {
        bool shouldPreventMovement = IsUsingController && inventoryEnabled;
        var stateHandler = KickStarter.stateHandler;
        // Acts only when GetMovementSystem differs from inventoryBlockedMovement: true while this
        // class is not blocking, or false while it is. A movement state set elsewhere is left as
        // found.
        bool isBeingPrevented = stateHandler.GetMovementSystem() != inventoryBlockedMovement;
        if (isBeingPrevented)
        {
            //Interesting note: The old system just had the the paused state terminate all movement
            //The new system has "StopMovingToHotspot" in all states *except* Normal.
            //So we can't just "StopMovingToHotspot" on all states here.
            if(stateHandler.gameState == GameState.Normal)
            {
                KickStarter.playerInteraction.StopMovingToHotspot();
            }
            stateHandler.SetMovementSystem(!shouldPreventMovement);
            inventoryBlockedMovement = shouldPreventMovement;
        }
    }

    private float ICON_TOGGLE_DELAY = .1f;
    void OnMenuTurnOff(Menu menu, bool isInstant)
    {
        if (menu == PlayerMenus.GetMenuWithName("InGame"))
        {
            SetBagState(sprBagDisabled);
        }
        else if (menu == PlayerMenus.GetMenuWithName("Inventory"))
        {
            // Closing the menu by any route releases the movement block. The flag is cleared even
            // if the guard skipped the change.
            UpdateControllerInputBeforeChange(false);
            inventoryBlockedMovement = false;
        }
    }

    void OnMenuTurnOn(Menu menu, bool isInstant)
    {
        if (menu == PlayerMenus.GetMenuWithName("InGame"))
        {
            var buttonRect = thisButton.GetComponent<RectTransform>();
            // Sets the button's left and right offsets to 6 and 33, a width of 27, shifted 29 to
            // the right on mobile builds. AutoAlignAspect then takes these as its base offsets.
            int mobileOffset = Utility.IsMobileBuild() ? 29 : 0;
            buttonRect.offsetMax = new Vector2(33 + mobileOffset, buttonRect.offsetMax.y);
            buttonRect.offsetMin = new Vector2(6 + mobileOffset, buttonRect.offsetMin.y);
            buttonRect.ForceUpdateRectTransforms();
            thisButton.GetComponent<AutoAlignAspect>().RefreshOrgOffset();
        }
    }

    public void Awake()
    {
        // Every state uses one color, so hovering and pressing do not change the tint. Disabled is
        // alpha 0.5 and normal is 0.7, and UpdateControllerButtonAlpha reads these alphas.
        Color disabledColor = new Color(1, 1, 1, .5f);
        DisabledBlock = new ColorBlock
        {
            normalColor = disabledColor,
            pressedColor = disabledColor,
            selectedColor = disabledColor,
            disabledColor = disabledColor,
            highlightedColor = disabledColor,
            colorMultiplier = 1
        };

        Color normalColor = new Color(1, 1, 1, .7f);
        NormalBlock = new ColorBlock
        {
            normalColor = normalColor,
            pressedColor = normalColor,
            selectedColor = normalColor,
            disabledColor = normalColor,
            highlightedColor = normalColor,
            colorMultiplier = 1
        };
    }

    private void OnBeforeChangeScene()
    {
        if (!InventoryMenuButton().IsVisible && GetInventoryMenu().IsEnabled())
        {
            //If the icon is disabled, and we do a cutscene bag skip (or another trigger happens), we don't want to re-open the inventory.
            //This issue was observed starting a cutscene with opened notebook. If the cutscene was skipped, the inventory menu would still open.
            bInvActiveWhenDisabled = false;
        }
    }

    public static void DisableInventory()
    {
        ToggleInv invToggle = GetInstance();
        // Coroutines need an active object, so on an inactive one the request is dropped.
        if (invToggle && invToggle.gameObject.activeInHierarchy)
        {
            invToggle.StartCoroutine(invToggle.DisableInv());
        }
    }

    public IEnumerator DisableInv()
    {
        MenuButton button = InventoryMenuButton();
        if (button)
        {
            //so that this button doesn't affect the mouse cursor when disabled.
            button.changeCursor = false;
        }
        yield return ICON_TOGGLE_DELAY;
        var inventoryMenu = GetInventoryMenu();
        SetBagState(sprBagDisabled);
        if (inventoryMenu.IsEnabled())
        {
            // Remembers an open menu so EnableInv can reopen it.
            bInvActiveWhenDisabled = true;
        }
        inventoryMenu.TurnOff(true);
        button.IsVisible = false;
        // With IsInvInvisible set, the button becomes fully transparent and stops catching
        // raycasts. EnableInv undoes both.
        if (button && button.uiButton && GlobalVariables.GetBooleanValue("IsInvInvisible"))
        {
            button.uiButton.GetComponent<CanvasGroup>().alpha = 0;
            Image image = button.uiButton.GetComponent<Image>();
            if (image)
            {
                image.raycastTarget = false;
            }
        }
    }

    public static void EnableInventory()
    {
        ToggleInv invToggle = GetInstance();
        if (invToggle && invToggle.gameObject.activeInHierarchy)
        {
            invToggle.StartCoroutine(invToggle.EnableInv());
        }
    }

    public IEnumerator EnableInv()
    {
        MenuButton button = InventoryMenuButton();
        if (button)
        {
            button.changeCursor = true;
            if (button.uiButton)
            {
                if(button.uiButton.GetComponent<CanvasGroup>().alpha == 0)
                {
                    // Fades back only a button that DisableInv made invisible.
                    button.Show(.2f);
                }
                Image image = button.uiButton.GetComponent<Image>();
                if (image)
                {
                    image.raycastTarget = true;
                }
            }
        }
        yield return ICON_TOGGLE_DELAY;
        var inventoryMenu = GetInventoryMenu();

        button.IsVisible = true;

        // Reopens only a menu that was open, during a notebook dialog, with non-controller input.
        // Otherwise a disabled bag returns to the closed sprite.
        if (bInvActiveWhenDisabled && Notebook.IsInDialog && !IsUsingController)
        {
            SetBagState(sprBagOpen);
            UpdateControllerInputBeforeChange(true);
            inventoryMenu.TurnOn();
        }
        else if (thisButton.image.sprite == sprBagDisabled)
        {
            UpdateControllerInputBeforeChange(false);
            SetBagState(sprBagClosed);
        }

        bInvActiveWhenDisabled = false;
        yield return null;
    }

    public void OnEnterGameState(GameState gameState)
    {
        // Cancels a pending EnableInv or DisableInv so the latest state wins.
        StopAllCoroutines();
        if (gameState != GameState.Normal || KeepInventoryDisabled)
        {
            // Example: a Cutscene with bKeepInvUp set keeps the inventory up, while Paused
            // disables it regardless of the lock. Non-controller input also calls SetNull on the
            // runtime inventory here.
            if (bKeepInvUp != true || gameState == GameState.Paused)
            {
                if (!IsUsingController)
                {
                    KickStarter.runtimeInventory.SetNull(false);
                }
                DisableInventory();
            }
        }
        else
        {
            if (!KeepInventoryDisabled)
            {
                EnableInventory();
            }
            // Back in Normal, any lock set by LockInvUntilControlResumed is spent.
            bKeepInvUp = false;
        }

        UpdateControllerButtonAlpha();
    }

    void OnVariableUpload(GVar variable, Variables variables)
    {
        if (variable.label == "IsInvDisabled")
        {
            // Only a real change reruns the state logic. Turning the flag on also drops the lock.
            var hasChanged = KeepInventoryDisabled != variable.BooleanValue;
            KeepInventoryDisabled = variable.BooleanValue;
            if (KeepInventoryDisabled)
            {
                bKeepInvUp = false;
            }
            if(hasChanged)
            {
                OnEnterGameState(KickStarter.stateHandler.gameState);
            }
        }
    }

    private void OnEnable()
    {
        EventManager.OnMenuElementClick += OnMenuElementClick;
        EventManager.OnMenuTurnOff += OnMenuTurnOff;
        EventManager.OnMenuTurnOn += OnMenuTurnOn;
        EventManager.OnEnterGameState += OnEnterGameState;
        EventManager.OnBeforeChangeScene += OnBeforeChangeScene;
        EventManager.OnUploadVariable += OnVariableUpload;
        EventManager.OnInventorySelect += OnInventorySelect;
        EventManager.OnInventoryDeselect += OnInventoryDeselect;
        RewiredInputListener.InputMethodChanged += InputMethodChanged;

        // Reads the variable directly because changes made while disabled were not heard. An open
        // notebook dialog holds the inventory up.
        KeepInventoryDisabled = GlobalVariables.GetVariable("IsInvDisabled").BooleanValue;
        if (KeepInventoryDisabled)
        {
            bKeepInvUp = false;
        }

        if (Notebook.IsInDialog)
        {
            bKeepInvUp = true;
        }

        OnEnterGameState(KickStarter.stateHandler.gameState);
    }


    private void OnDisable()
    {
        EventManager.OnMenuElementClick -= OnMenuElementClick;
        EventManager.OnMenuTurnOff -= OnMenuTurnOff;
        EventManager.OnMenuTurnOn -= OnMenuTurnOn;
        EventManager.OnEnterGameState -= OnEnterGameState;
        EventManager.OnBeforeChangeScene -= OnBeforeChangeScene;
        EventManager.OnUploadVariable -= OnVariableUpload;
        EventManager.OnInventorySelect -= OnInventorySelect;
        EventManager.OnInventoryDeselect -= OnInventoryDeselect;
        RewiredInputListener.InputMethodChanged -= InputMethodChanged;
    }

    void SetBagState(Sprite newStateSprite)
    {
        thisButton.image.sprite = newStateSprite;
        bool bagIsDisabled = (newStateSprite == sprBagDisabled);
        ColorBlock colorBlock = bagIsDisabled ? DisabledBlock : NormalBlock;
        thisButton.colors = colorBlock;

        // A disabled bag makes SelectedInv show at half alpha.
        selectedInventory.IsEnabled = !bagIsDisabled;

        UpdateControllerButtonAlpha();

        SelectedInventoryButton().IsVisible = true; //Always keep this option on. It will be controlled by the other one.
    }

    private void UpdateControllerButtonAlpha()
    {
        bool disabledBagIsActive = (thisButton.image.sprite == sprBagDisabled);
        ColorBlock colorBlock = disabledBagIsActive ? DisabledBlock : NormalBlock;
        float alpha = colorBlock.normalColor.a;
        // Example with NormalBlock: 0.7 in Normal and 0.7 × 0.5 = 0.35 in other states. It is 0
        // when the bag is disabled or the inventory is empty.
        if (disabledBagIsActive || KickStarter.runtimeInventory.localItems.Count == 0)
        {
            alpha = 0;
        } else if (KickStarter.stateHandler.gameState != GameState.Normal)
        {
            alpha = colorBlock.disabledColor.a * .5f;
        }
        controllerButton.OverrideAlpha(alpha);
    }

    void OnInventorySelect(InvItem invItem)
    {
        // Items with custom drag visuals leave both the bag and SelectedInv untouched.
        if (invItem.useCustomDragVisuals)
        {
            return;
        }
        if (KickStarter.stateHandler.gameState != GameState.Cutscene)
        {
            SetBagState(sprBagOpen);
        }
        // SelectedInv is shown only for controller input, but it is always hidden on deselect.
        if (IsUsingController)
        {
            selectedInventory.Show(invItem);
        }
    }

    void OnInventoryDeselect(InvItem invItem)
    {
        if (invItem.useCustomDragVisuals)
        {
            return;
        }
        // While the menu is open, the open sprite stays. During a cutscene the bag is set to
        // disabled.
        if (GetInventoryMenu().IsOff())
        {
            SetBagState(KickStarter.stateHandler.gameState == GameState.Cutscene ? sprBagDisabled : sprBagClosed);
        }
        selectedInventory.Hide();
    }

    void InputMethodChanged(InputMethod newMethod)
    {
        // Leaving controller input releases the movement block and calls SetNull on the runtime
        // inventory. Switching to controller input blocks movement if the inventory is open.
        if (newMethod != InputMethod.KeyboardOrController)
        {
            UpdateControllerInputBeforeChange(false);
            KickStarter.runtimeInventory.SetNull(false);
        }
        else
        {
            UpdateControllerInputBeforeChange(!IsInventoryClosed());
        }
    }
}
