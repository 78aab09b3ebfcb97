/*
 * Answers the localisation interface with fixed values: English as default, every language
 * supported, and an empty string for every translation.
 */
using FuryStudios.FurySDK;
using UnityEngine;

namespace FuryStudios
{
  public class LocalizationService : ILocalisationService
  {
    public Language DefaultLanguage => Language.English;
    public bool IsLanguageSupported(Language language) => true;
    public string Translate(TextID text) => string.Empty;
    public string Translate(TextID text, Language language) => string.Empty;
  }
}
