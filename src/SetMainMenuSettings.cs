/*
 * Configures the shared pause window for its context. In a menu scene it uses a lighter backdrop
 * and shows the pause menu's ResumeButton as a continue option, only once saves are loaded and the
 * last save exists. During gameplay it uses a darker backdrop. OnEnable does nothing until Start
 * has run, and Start then invokes it once. Deleting a save re-checks the button, and disabling
 * shows the button again.
 */
using System.Collections;
using AC;
using UnityEngine;
using UnityEngine.UI;

public class SetMainMenuSettings : MonoBehaviour
{
    public Image Background;

    private bool hasRunStart;

    public void OnEnable()
    {
        if (!hasRunStart)
            return;

        if (KickStarter.sceneSettings.IsMenuScene())
            SetMainMenu();
        else
            SetPauseMenu();

        EventManager.OnDeleteSave += SaveDeleted;
    }

    public void OnDisable()
    {
        if (!hasRunStart)
            return;

        var resume = PlayerMenus.GetElementWithName("Pause", "ResumeButton");
        if(resume != null)
            resume.IsVisible = true;

        EventManager.OnDeleteSave -= SaveDeleted;
    }

    public void Start()
    {
        hasRunStart = true;
        // Called by hand because the OnEnable that ran before Start returned early.
        OnEnable();
    }

    public void SetMainMenu()
    {
        var color = Background.color;
        color.a = .75f;
        Background.color = color;
        StartCoroutine(ShowContinueButton());
    }

    public void SetPauseMenu()
    {
        var color = Background.color;
        color.a = .9f;
        Background.color = color;
    }

    public IEnumerator ShowContinueButton()
    {
        // Polls once per frame until save files have loaded, because DoesSaveExist needs them.
        while (!SaveSystem.HasLoadedSaveFiles)
            yield return null;

        PlayerMenus.GetElementWithName("Pause", "ResumeButton").IsVisible = !GlobalVariables.GetBooleanValue("IsDemo", true) && Options.optionsData.lastSaveID >= 0 && SaveSystem.DoesSaveExist(Options.optionsData.lastSaveID);
        if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
            KickStarter.playerMenus.FindFirstSelectedElement(null);
    }

    private void SaveDeleted()
    {
        if (KickStarter.sceneSettings.IsMenuScene())
            StartCoroutine(ShowContinueButton());
    }
}
