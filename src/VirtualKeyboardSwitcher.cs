/*
 * Keeps one on-screen keyboard active under this object, chosen by the current language, and wires
 * it to the input field given through SetInputTarget. Start hides every child and picks a
 * keyboard; later enables and language-change events repeat the pick. LanguageKeyboards maps
 * language names to the keyboard objects and falls back to the English one.
 */
using AC;
using HeathenEngineering.UIX;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VirtualKeyboardSwitcher : Selectable
{
    public VirtualKeyboardExit KeyboardExit;
    public LanguageKeyboards Keyboards;
    HeathenEngineering.UIX.Keyboard CurrentlyActive;
    bool hasStarted;
    private CustomInputField inputTarget;

    protected override void Start()
    {
        base.Start();

        hasStarted = true;
        // Hides all child keyboards once, so only the one picked next is shown.
        foreach (Transform x in transform) x.gameObject.SetActive(false);
        LanguageChanged(0);
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        EventManager.OnChangeLanguage += LanguageChanged;

        // Before Start has run, the pick is left to Start, which must first hide the children.
        if (hasStarted)
        {
            LanguageChanged(0);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        EventManager.OnChangeLanguage -= LanguageChanged;
    }

    private void LanguageChanged(int _)
    {
        if (!Application.isPlaying)
            return;

        if (CurrentlyActive != null)
        {
            // Clears the old close button's listeners so a keyboard picked again later does not
            // get the handler twice.
            CurrentlyActive.CloseButton.onClick.RemoveAllListeners();
        }
        SetActive(false);
        CurrentlyActive = Keyboards.GetKeyboard();
        SetActive(true);
        // inputTarget must already be set through SetInputTarget before a keyboard is picked while
        // an event system exists.
        if (CurrentlyActive != null && KickStarter.playerMenus.EventSystem != null)
        {
            KickStarter.playerMenus.EventSystem.SetSelectedGameObject(CurrentlyActive.FocusKey);
            CurrentlyActive.CloseButton.onClick.AddListener(CloseKeyboard);
            // Puts the caret at the end of the existing text so typing continues after it.
            inputTarget.selectionAnchorPosition = inputTarget.selectionFocusPosition = inputTarget.text.Length;
            CurrentlyActive.GetComponent<HeathenEngineering.UIX.KeyboardOutputManager>().SetInputTarget(inputTarget);
        }
    }

    void SetActive(bool shouldBeActive)
    {
        if (CurrentlyActive != null)
        {
            CurrentlyActive.gameObject.SetActive(shouldBeActive);
        }
    }

    public void SetInputTarget(CustomInputField inputField)
    {
        this.inputTarget = inputField;
    }

    void CloseKeyboard()
    {
        KeyboardExit.CloseKeyboard();
    }
}

[Serializable]
public class LanguageKeyboards
{
    public HeathenEngineering.UIX.Keyboard english;
    public HeathenEngineering.UIX.Keyboard german;
    public HeathenEngineering.UIX.Keyboard french;
    public HeathenEngineering.UIX.Keyboard spanish;
    public HeathenEngineering.UIX.Keyboard italian;
    public HeathenEngineering.UIX.Keyboard polish;
    public HeathenEngineering.UIX.Keyboard russian;
    public HeathenEngineering.UIX.Keyboard brazilianPortuguese;
    public HeathenEngineering.UIX.Keyboard chinese;

    private Dictionary<string, HeathenEngineering.UIX.Keyboard> GetDictionaryData()
    {
        var dict = new Dictionary<string, HeathenEngineering.UIX.Keyboard>();
        dict.Add("English", english);
        dict.Add("German", german);

        dict.Add("French", french);
        dict.Add("Spanish", spanish);
        dict.Add("Italian", italian);
        dict.Add("Polish", polish);
        dict.Add("Russian", russian);
        dict.Add("Brazilian Portuguese", brazilianPortuguese);
        dict.Add("Chinese", chinese);
        return dict;
    }

    public HeathenEngineering.UIX.Keyboard GetKeyboard()
    {
        var dict = GetDictionaryData();
        var originalLanguageName = Options.GetLanguageName();
        // A null entry falls back to english. A language name outside these nine keys makes the
        // indexer throw KeyNotFoundException.
        return dict[originalLanguageName] == null ? english : dict[originalLanguageName];
    }
}
