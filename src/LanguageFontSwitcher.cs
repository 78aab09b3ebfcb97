/*
 * Swaps this Text to the speech manager's font for its language, at size 13, when the language is
 * Chinese. It restores the original font and size for any other language and on disable. It reacts
 * to language changes while enabled.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class LanguageFontSwitcher : MonoBehaviour
{
	Text text;
	Font defaultFont;
	int defaultSize;

	public void OnEnable()
	{
		text = GetComponent<Text>();
        EventManager.OnChangeLanguage += LanguageChanged;
        LanguageChanged(Options.GetLanguage());
    }

    public void OnDisable()
	{
        EventManager.OnChangeLanguage -= LanguageChanged;
        ResetToDefault();
    }

    void LanguageChanged(int language)
	{
        string newLanguage = KickStarter.speechManager.languages[language];
        if (newLanguage == "Chinese")
		{
            SetFont(language);
        }
		else
		{
            ResetToDefault();
        }

    }

    void SetFont(int language)
	{
		// The original font and size are captured only on the first switch. Later switches do not
		// overwrite them with the swapped font.
		if (defaultFont == null)
		{
			defaultFont = text.font;
			defaultSize = text.fontSize;
		}

		//set font according to the index of the language 
		text.font = KickStarter.speechManager.languageFonts[language];
		text.fontSize = 13;
	}

    void ResetToDefault()
	{
        // If no switch has happened, defaultFont is null and the current font is kept.
        if (defaultFont != null)
		{
			text.font = defaultFont;
			text.fontSize = defaultSize;
        }
    }
}
