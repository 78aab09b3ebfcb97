/*
 * Horizontal options selector for the game language. Release builds leave the "Russian" and
 * "Chinese" entries out of the count and remap one index across the gap; debug builds use the
 * speech manager's list as is. Changing the selection applies the language, stores its name in the
 * "LanguageText" variable and calls SetLanguageText.
 */
using AC;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class LanguageSelection : HorizontalSelection, OptionsSetting
{
	public CallAL SetLanguageText;
	AC.Variables languageVariables;

	protected override void OnEnable ()
	{
		base.OnEnable ();

		next = PlayerMenus.GetElementWithName ("Options", "LanguageRight") as MenuButton;
		previous = PlayerMenus.GetElementWithName ("Options", "LanguageLeft") as MenuButton;
	}

	protected override void Start ()
	{
		base.Start ();
		// Stops in edit mode, before any components or the saved language option are read.
		if (!Application.isPlaying) return;

		languageVariables = GetComponent<AC.Variables>();

        selectionCount = LanguageCountWithoutIgnoredLanguages(AdvGame.GetReferences().speechManager.languages);
        SetSelection(ConvertFromLanguageIndexToSelectionIndex(Options.optionsData.language));
	}

	
	protected override void SetSelection ()
	{
		AC.Options.SetLanguage (ConvertFromSelectionIndexToLanguageIndex(selectionIndex));
        languageVariables.GetVariable("LanguageText").TextValue = Options.GetLanguageName();
        SetLanguageText.Call("Setting language text");
	}

	public void ResetToDefault ()
	{
		// Selection 0 maps to language 0 in every build.
		SetSelection (0);
	}

    public int LanguageCountWithoutIgnoredLanguages(List<string> currentLanguages)
    {
        if (Debug.isDebugBuild)
        {
            return currentLanguages.Count;
        }
        return currentLanguages.Count(x => x != "Russian" && x != "Chinese");
    }

    /// <summary>
    /// In release builds, selection 6 maps to language 7 and every other index passes through
    /// unchanged. The reverse map below turns 7 back into 6.
    /// </summary>
    private int ConvertFromSelectionIndexToLanguageIndex(int selIndex)
    {
        if (Debug.isDebugBuild)
        {
            return selIndex;
        }
        else if (selIndex == 6)
        {
            return 7;
        }
        return selIndex;
    }

    private int ConvertFromLanguageIndexToSelectionIndex(int lanIndex)
    {
        if (Debug.isDebugBuild)
        {
            return lanIndex;
        }
        if (lanIndex == 7)
        {
            return 6;
        }
        return lanIndex;
    }
}
