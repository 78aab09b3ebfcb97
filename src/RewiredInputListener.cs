/*
 * Routes AC.KickStarter.playerInput's button and axis queries to Rewired player 0, and switches AC
 * between mouse-and-keyboard and controller modes based on the device last used. Delegates are
 * installed when Rewired initializes, and again on each scene change once Rewired is ready. Update
 * watches devices every frame. On a mode change it reapplies movement, hotspot and inventory
 * settings, stops player movement, raises InputMethodChanged and hides hotspot feedback.
 * SetInputModeSettings also runs at Start and after AC finishes loading.
 */
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RewiredInputListener : MonoBehaviour
{
    /// <summary>
    /// Null until Rewired initializes, and Update skips device checks while it is null. The
    /// delegates below read it without a check; this holds because it is assigned just before they
    /// are installed.
    /// </summary>
    private Rewired.Player player;

    public delegate void InputChanged(AC.InputMethod newMethod);
    /// <summary>
    /// Raised with the new method after the settings have been reapplied, so listeners already see
    /// the updated AC settings.
    /// </summary>
    public static event InputChanged InputMethodChanged;

    private void Awake()
    {
        // listen for initialization
        Rewired.ReInput.InitializedEvent += OnRewiredInitialized;
        SceneManager.activeSceneChanged += OnSceneChanged;
        AC.EventManager.OnFinishLoading += SaveLoaded;
    }
    private void Start()
    {
        // initialize input mode settings
        SetInputModeSettings();
    }
    /// <summary>
    /// Reinstalls the delegates on whichever playerInput is current after a scene switch, provided
    /// Rewired is ready and a playerInput exists.
    /// </summary>
    private void OnSceneChanged(Scene fromScene, Scene toScene)
    {
        if (!ReInput.isReady || !AC.KickStarter.playerInput) return;
        OnRewiredInitialized();
    }
    private void SaveLoaded()
    {
        if (!ReInput.isReady || !AC.KickStarter.playerInput) return;
        SetInputModeSettings();
    }

    // callback for when the Rewired engine has been initialized
    private void OnRewiredInitialized()
    {
        player = ReInput.players.GetPlayer(0);

        // set delegate functions
        AC.KickStarter.playerInput.InputGetButtonDownDelegate = GetButtonDown;
        AC.KickStarter.playerInput.InputGetButtonUpDelegate = GetButtonUp;
        AC.KickStarter.playerInput.InputGetButtonDelegate = GetButton;
        AC.KickStarter.playerInput.InputGetAxisDelegate = GetAxis;
        AC.KickStarter.playerInput.InputGetAnyKeyDelegate = GetAnyKey;
    }

    private void Update()
    {
        if (AC.KickStarter.settingsManager == null || AC.KickStarter.playerInput == null) return;

        // Captured before the device checks so that a change made this frame can be detected
        // below.
        AC.InputMethod lastInputMethod = AC.KickStarter.settingsManager.inputMethod;

        if (player != null)
        {
            // if mouse or keyboard buttons were pressed, switch to keyboard controls
            if (ReInput.controllers.GetAnyButton(ControllerType.Mouse) ||
                ((ReInput.controllers.GetAnyButton(ControllerType.Keyboard) && !Input.GetKey(KeyCode.F12))))
            {
                AC.KickStarter.settingsManager.inputMethod = AC.InputMethod.MouseAndKeyboard;
            }
            // if a joystick button was pressed, switch to controller (if not using ignored buttons)
            else if (ReInput.controllers.GetAnyButton(ControllerType.Joystick) || SticksInUse())
            {
                if (!UsingSwitchIgnoredButtons())
                {
                    AC.KickStarter.settingsManager.inputMethod = AC.InputMethod.KeyboardOrController;
                }
            }
        }

        // if the input type was changed, change control parameters to match
        if (AC.KickStarter.settingsManager.inputMethod != lastInputMethod)
        {
            if (AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.MouseAndKeyboard)
            {
                Debug.Log("Mouse or keyboard input detected. Enabling KB + M controls.");
            }
            else if (AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.TouchScreen)
            {
                Debug.Log("Touch input detected. Enabling touch controls.");
            }
            else
            {
                Debug.Log("Controller input detected. Enabling gamepad controls.");
            }

            SetInputModeSettings();

            // Movement is stopped only in the Normal game state; in other states it is left alone.
            if (AC.KickStarter.stateHandler.gameState == AC.GameState.Normal)
            {
                AC.KickStarter.playerMovement.StopPlayerMovement();
            }

            InputMethodChanged?.Invoke(AC.KickStarter.settingsManager.inputMethod);
            AC.KickStarter.hotspotHighlights.HideAll(instant: false);
            AC.Menu hotspotMenu = AC.PlayerMenus.GetMenuWithName("Hotspot");
            // The Hotspot menu is closed only when switching into controller mode.
            if (hotspotMenu != null && AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.KeyboardOrController)
            {
                hotspotMenu.TurnOff();
            }
        }
    }
    private bool SticksInUse()
    {
        var controller = Rewired.ReInput.controllers.GetLastActiveController<Joystick>();
        if (controller == null) return false;
        // GetAxisTimeActive gives how long each axis has been active. The sticks count as in use
        // once any axis has been active for over half a second, so a brief nudge does not switch
        // modes.
        return controller.Axes.Select((x, i) => controller.GetAxisTimeActive(i)).Max() > 0.5;
    }
    private bool UsingSwitchIgnoredButtons()
    {
        return false;
    }

    public static void SetInputModeSettings()
    {
        // Controller mode gets Direct movement, PlayerVicinity detection, and drag-drop plus both
        // inventory disable flags off. Any other method, touch included, gets PointAndClick,
        // MouseOver and all three flags on.
        bool gamepadInput = AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.KeyboardOrController;
        AC.KickStarter.settingsManager.movementMethod = gamepadInput ? AC.MovementMethod.Direct : AC.MovementMethod.PointAndClick;
        AC.KickStarter.settingsManager.hotspotDetection = gamepadInput ? AC.HotspotDetection.PlayerVicinity : AC.HotspotDetection.MouseOver;
        AC.KickStarter.settingsManager.inventoryDisableUnhandled = !gamepadInput;
        AC.KickStarter.settingsManager.inventoryDisableDefined = !gamepadInput;
        AC.KickStarter.settingsManager.inventoryDragDrop = !gamepadInput;

        // Only this last line is guarded against a missing playerInput; the settingsManager lines
        // above dereference it unconditionally.
        if (AC.KickStarter.playerInput != null)
        {
            AC.KickStarter.playerInput.canKeyboardControlMenusDuringGameplay = gamepadInput;
        }
    }

    // delegate functions
    private bool GetButtonDown(string buttonName) { return player.GetButtonDown(buttonName); }
    private float GetAxis(string axisName) { return player.GetAxis(axisName); }
    private bool GetButton(string buttonName) { return player.GetButton(buttonName); }
    private bool GetButtonUp(string buttonName) { return player.GetButtonUp(buttonName); }
    private bool GetAnyKey() { return player.GetAnyButton(); }
}
