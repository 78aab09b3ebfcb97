/*
 * Sets a UI Image's sprite to match the current game language. TranslatedImage reapplies it on
 * enable, on every language change and whenever new translations are loaded, but only while
 * playing. TranslationImages holds one sprite per supported language and maps language names to
 * them. It falls back to the English sprite when the current name is unlisted or its sprite is
 * empty.
 */
using AC;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;

public class TranslatedImage : Image
{
	public bool IsOnlyScriptSet;
	public TranslationImages Translations;

	protected override void OnEnable()
	{
		SetTranslatedImage();
		EventManager.OnChangeLanguage += OnLanguageChanged;

		base.OnEnable();
	}

	protected override void OnDisable()
	{
		EventManager.OnChangeLanguage -= OnLanguageChanged;

		base.OnDisable();
	}

	private void OnLanguageChanged(int language)
	{
		SetTranslatedImage();
	}

	private void SetTranslatedImage()
	{
		// Outside play mode the sprite set in the inspector is left as is.
		if (!Application.isPlaying)
			return;

		var linkedSprite = Translations.GetCorrectTranslation();

		// A null result, meaning English is also empty, keeps the current sprite.
		if (linkedSprite != null)
			sprite = linkedSprite;
	}

	public void Load(string[] languages, Sprite[] images)
	{
		Translations = new TranslationImages(languages, images);

		SetTranslatedImage();
	}

	public void SetImage(TranslationImages translations)
    {
		Translations = translations;

		SetTranslatedImage();
    }
}

[Serializable()]
public class TranslationImages
{
	public Sprite english;
	public Sprite german;
	public Sprite french;
	public Sprite spanish;
	public Sprite italian;
	public Sprite polish;
	public Sprite russian;
	public Sprite brazilianPortuguese;
	public Sprite chinese;

	public TranslationImages()
    {
    }

	/// <summary>
	/// languages and images are parallel arrays; images needs at least as many entries as
	/// languages.
	/// </summary>
	public TranslationImages(string[] languages, Sprite[] images)
    {
		Update(languages, images);
    }

	public Sprite GetCorrectTranslation()
	{
		var data = GetDictionaryData();
		var currentLanguage = Options.GetLanguageName();

		// A language name missing from the dictionary falls back to English as well.
		if (!data.ContainsKey(currentLanguage) || data[currentLanguage] == null)
		{
			return english;
		}
		else
		{
			return data[currentLanguage];
		}
	}

	public Dictionary<string, Sprite> GetDictionaryData()
    {
		// A new dictionary is built on each call; keys must match Options.GetLanguageName exactly,
		// case included.
		return new Dictionary<string, Sprite>{
			{ "English", english },
			{ "German", german },
			{ "French", french },
			{ "Spanish", spanish },
			{ "Italian", italian },
			{ "Polish", polish },
			{ "Russian", russian },
			{ "Brazilian Portuguese", brazilianPortuguese },
			{ "Chinese", chinese },
		};
    }

	public bool Contains(Sprite image)
    {
		// A null argument matches any empty slot.
		return GetDictionaryData().Values.Contains(image);
    }

	private void Update(string[] languages, Sprite[] images)
    {
		// All slots are cleared first, so a language left out of the arrays ends up null and falls
		// back to English.
		english = null;
		german = null;
		french = null;
		spanish = null;
		italian = null;
		polish = null;
		russian = null;
		brazilianPortuguese = null;
		chinese = null;

		for (int i = 0; i < languages.Length; i++)
		{
			string language = languages[i];
			Sprite image = images[i];

			// Unknown names are ignored, and a repeated name keeps its last image.
			switch (language)
			{
				case "English":
					english = image;
					break;

				case "German":
					german = image;
					break;

				case "French":
					french = image;
					break;

				case "Spanish":
					spanish = image;
					break;

				case "Italian":
					italian = image;
					break;

				case "Polish":
					polish = image;
					break;

				case "Russian":
					russian = image;
					break;

				case "Brazilian Portuguese":
					brazilianPortuguese = image;
					break;

				case "Chinese":
					chinese = image;
					break;
				default:
					break;
			}
		}
	}
}
