/*
 * Drives the Options menu's resolution picker. It builds one entry per distinct screen size, steps
 * through them with left and right buttons, and applies the chosen size, or the fullscreen toggle,
 * through Screen.SetResolution. Update keeps the fullscreen toggle in step with the real window
 * state. While a requested fullscreen change is still pending, it holds back so it does not undo
 * the player's click. The Apply button is shown only while the selected size differs from the one
 * last applied, and ResetToDefault picks the last listed size in fullscreen.
 */
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.UI;

public class ResolutionSelection : HorizontalSelection, OptionsSetting
{
    public Text Text;

    private MenuButton apply;
    private MenuToggle fullscreen;

    private List<GameResolution> resolutions;
    private GameResolution currentGameResolution;
    private bool fullscreenLastFrame = false;
    /// <summary>
    /// Holds the fullscreen state the player last asked for until the screen actually reaches it.
    /// It is null when nothing is pending.
    /// </summary>
    private bool? waitForFullscreen = null;

    protected override void OnEnable()
    {
        base.OnEnable();

        next = PlayerMenus.GetElementWithName("Options","ResolutionRight") as MenuButton;
        previous = PlayerMenus.GetElementWithName("Options", "ResolutionLeft") as MenuButton;
        apply = PlayerMenus.GetElementWithName("Options", "ResolutionApply") as MenuButton;
        fullscreen = PlayerMenus.GetElementWithName("Options", "Fullscreen") as MenuToggle;
        resolutions = FilterResolutions(Screen.resolutions);
        // The selection range is the number of distinct sizes, not the raw Screen.resolutions
        // count.
        selectionCount = resolutions.Count;
    }

    /// <summary>
    /// Merges entries of the same width and height and keeps the highest refresh rate. For example,
    /// 1920x1080 at 60 and at 144 become one entry at 144. First-seen order is kept.
    /// </summary>
    private List<GameResolution> FilterResolutions(Resolution[] allResolutions)
    {
        var result = new List<GameResolution>();
        foreach (var resolution in allResolutions)
        {
            var res = result.SingleOrDefault(x => x.SameSize(resolution));
            if (res != null)
            {
                if (res.RefreshRate < resolution.refreshRate)
                    res.RefreshRate = resolution.refreshRate;
            }
            else
                result.Add(new GameResolution(resolution));
        }

        return result;
    }

    public void Update()
    {
        if (!Application.isPlaying) return;

        // A toggle change since the last frame is treated as a request. The window may take
        // several frames to switch.
        if (fullscreen.isOn != fullscreenLastFrame)
        {
            waitForFullscreen = fullscreen.isOn;
        }

        if (waitForFullscreen == Screen.fullScreen)
            waitForFullscreen = null;

        // When nothing is pending, a mismatch means the window changed by other means, so the
        // toggle follows the screen.
        if (fullscreen.isOn != Screen.fullScreen && waitForFullscreen == null)
        {
            fullscreen.isOn = Screen.fullScreen;
        }
        fullscreenLastFrame = fullscreen.isOn;
    }

    protected override void Start()
    {
        base.Start();
        if (!Application.isPlaying) return;
        // Built from width and height only, so its RefreshRate stays 0.
        currentGameResolution = new GameResolution(Screen.width, Screen.height);
        SelectResolution(currentGameResolution);
        fullscreen.isOn = Screen.fullScreenMode == FullScreenMode.FullScreenWindow;
        fullscreenLastFrame = fullscreen.isOn;
    }

    private void SelectResolution(GameResolution newResolution)
    {
        var index = resolutions.FindIndex(x => x.SameSize(newResolution));
        SetSelection(index);
    }

    protected override void SetSelection()
    {
        var res = resolutions[selectionIndex];
        Text.text = string.Format("{0} x {1}", res.Width, res.Height);
        // Hidden when the player has stepped back to the size already in use.
        apply.IsVisible = !res.SameSize(currentGameResolution);
    }

    protected override void OnClick(Menu _menu, MenuElement _element, int _slot, int buttonpressed)
    {
        base.OnClick(_menu, _element, _slot, buttonpressed);

        // A fullscreen click re-applies the current size with the new mode read from the toggle.
        if (_element == apply)
            ApplyResolution(resolutions[selectionIndex]);
        else if (_element == fullscreen && currentGameResolution != null)
            ApplyResolution(currentGameResolution);
    }

    private void ApplyResolution(GameResolution resolution)
    {
        var fullscreenMode = fullscreen.isOn ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
        Screen.SetResolution(resolution.Width, resolution.Height, fullscreenMode, resolution.RefreshRate);
        // A size change makes the Apply button pointless until the selection moves again.
        if (!currentGameResolution.SameSize(resolution))
            apply.IsVisible = false;
        currentGameResolution = resolution;
        try
        {
            // Moves the event-system selection to the element below Apply, so a controller user is
            // not left on a button that may now be hidden.
            var target = apply.uiButton.FindSelectableOnDown();
            if (target != null)
                KickStarter.playerMenus.EventSystem.SetSelectedGameObject(target.gameObject);
        }
        catch { }
    }

    public void ResetToDefault()
    {
        fullscreen.isOn = true;
        // The last entry in the order Screen.resolutions returned, after merging.
        var res = resolutions.Last();
        SelectResolution(res);
        ApplyResolution(res);
    }
}

/// <summary>
/// Width, height and refresh rate of a screen mode. SameSize compares only width and height, and
/// the refresh rate is mutable so FilterResolutions can raise it.
/// </summary>
public class GameResolution
{
    public int Width;
    public int Height;
    public int RefreshRate;

    public GameResolution(Resolution resolution)
    {
        Width = resolution.width;
        Height = resolution.height;
        RefreshRate = resolution.refreshRate;
    }

    public GameResolution(int width, int height)
    {
        Width = width;
        Height = height;
    }

    public bool SameSize(Resolution resolution)
    {
        return Width == resolution.width && Height == resolution.height;
    }

    public bool SameSize(GameResolution resolution)
    {
        return Width == resolution.Width && Height == resolution.Height;
    }
}
