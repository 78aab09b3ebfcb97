using AC;
using HeathenEngineering.UIX;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ControllerButtonIcon: MonoBehaviour
{

    public ControllerButton Button;
    public ControllerButtonImages ButtonImages;
    public Image connectedOtherImage;
    public Text connectedText;
    public bool enabledBasedOnParentButton = false;
    public bool alwaysFullOpacity = false;
    public string CoveringMenu;
    private Image image;
    private float initialAlpha;

    // This is used temporarily to override the alpha set by the game state for example when this button is highlighted
    private float? overrideAlpha = null;

    /// <summary>
    /// Edit mode never touches KickStarter, so icons there are always treated as under controller
    /// input and stay visible.
    /// </summary>
    private static InputMethod CurrentInputMethod
    {
        get
        {
            if (!Application.isPlaying)
            {
                return InputMethod.KeyboardOrController;
            }
            return KickStarter.settingsManager.inputMethod;
        }
    }

    private Button parentButton;
    private bool parentWasEnabled;
    private bool parentWasInteractable;
    private bool coveringMenuWasOn = false;
    private bool gameStateFades = false;

    // If using the button based on the enabled state of a parent button, this checks if it should be enabled
    private bool ParentButtonUsedAndEnabled => !enabledBasedOnParentButton || ParentEnabled;

    // Determine whether this icon should follow the state of a parent button
    private bool ParentEnabled => parentButton != null && parentButton.enabled && (parentButton.image == null || parentButton.image.color.a > 0.00001f);

    // Also look for the interactable property of the parent button
    private bool ParentInteractable => parentButton != null && parentButton.interactable;

    private void Start()
    {
        image = GetComponent<Image>();
        parentButton = transform.parent.GetComponent<Button>();
        initialAlpha = image.color.a;
        UpdateEnabled(CurrentInputMethod);
        // The fade for the game state found in OnEnable is applied now that the image is known.
        if (Application.isPlaying) GameStateChanged(KickStarter.stateHandler.gameState);
    }

    private void Update()
    {
        if (!Application.isPlaying)
        {
            // In edit mode the sprite is refreshed every frame, so inspector changes to Button or
            // ButtonImages show at once.
            SetButtonImage();
        }

        // && binds tighter than ||, so a covering menu change is checked even when the parent
        // button is not followed.
        if (enabledBasedOnParentButton && ParentEnabled != parentWasEnabled || IsCoveringMenuVisible() != coveringMenuWasOn)
        {
            UpdateEnabled(CurrentInputMethod);
        }

        // Fades only when interactable flips, so a state-driven alpha is not overwritten every
        // frame; a fading game state keeps the fade.
        if (ParentInteractable != parentWasInteractable)
        {
            UpdateStateAlpha(!ParentInteractable || gameStateFades);
        }
        parentWasInteractable = ParentInteractable;
    }

    private void SetButtonImage()
    {
        image.sprite = ButtonImages.GetButtonImage(Button);
        // The icon takes the sprite's native pixel size.
        image.rectTransform.sizeDelta = image.sprite.rect.size;
    }

    private void OnEnable()
    {
        RewiredInputListener.InputMethodChanged += UpdateEnabled;
        EventManager.OnEnterGameState += GameStateChanged;
        // Events are subscribed in edit mode too; reading the game state needs play mode.
        if (!Application.isPlaying) return;
        GameStateChanged(KickStarter.stateHandler.gameState);
        UpdateEnabled(CurrentInputMethod);
    }

    private void OnDisable()
    {
        RewiredInputListener.InputMethodChanged -= UpdateEnabled;
        EventManager.OnEnterGameState -= GameStateChanged;
    }

    private void UpdateEnabled(InputMethod inputMethod)
    {
        // OnEnable runs before Start, so image is still unset on the first enable; Start then does
        // this update.
        if (image == null) return;

        SetButtonImage();
        // Shown only when the parent button rule allows it, no covering menu is on and input is
        // keyboard or controller.
        image.enabled = ParentButtonUsedAndEnabled && !IsCoveringMenuVisible() && inputMethod == InputMethod.KeyboardOrController;
        parentWasEnabled = ParentEnabled;
        coveringMenuWasOn = IsCoveringMenuVisible();

        SetConnectedElementsState();
    }

    private bool IsCoveringMenuVisible()
    {
        if (string.IsNullOrEmpty(CoveringMenu)) return false;
        Menu coveringMenu = PlayerMenus.GetMenuWithName(CoveringMenu);
        return coveringMenu != null && coveringMenu.IsEnabled();
    }

    private void GameStateChanged(GameState gamestate)
    {
        // Only Normal and DialogOptions keep full alpha; any other state fades, as does a parent
        // button that is not interactable.
        gameStateFades = gamestate != GameState.Normal && gamestate != GameState.DialogOptions;
        UpdateStateAlpha(gameStateFades || parentButton != null && !parentButton.interactable);
    }

    private void UpdateStateAlpha(bool shouldFade)
    {
        // While an override is set, state and interactable changes leave the alpha alone.
        if (overrideAlpha != null) return;

        var alpha = initialAlpha;
        if (!alwaysFullOpacity && shouldFade)
        {
            // For example, initialAlpha 0.8 becomes 0.4.
            alpha *= .5f;
        }
        if (image != null)
        {
            image.SetAlpha(alpha);
        }
    }

    public void OverrideAlpha(float alpha)
    {
        if (image == null) return;
        overrideAlpha = alpha;
        image.SetAlpha(alpha);
    }

    public void ResetAlphaOverride()
    {
        // Alpha stays at the override value until the next game state or interactable change.
        overrideAlpha = null;
    }

    /// <summary>
    /// Text alpha is copied only here, when the enabled state is recomputed.
    /// </summary>
    private void SetConnectedElementsState()
    {
        if (connectedOtherImage)
        {
            connectedOtherImage.enabled = image.enabled;
        }

        if (connectedText)
        {
            connectedText.enabled = image.enabled;
            connectedText.SetAlpha(image.color.a);
        }
    }
}
