/*
 * Exposes one menu string to the translation system as a single MenuElement entry and ignores
 * every index argument. A LineID of -1 means no ID has been assigned yet; SetTranslationID stores
 * the ID that is assigned.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class MenuTranslatableLine : MonoBehaviour, ITranslatable
{
    public int LineID = -1;
    public string Line;

    public string GetTranslatableString(int index)
    {
        return Line;
    }

    public int GetTranslationID(int index)
    {
        return LineID;
    }

    public int GetNumTranslatables()
    {
        return 1;
    }

    public bool CanTranslate(int index)
    {
        return true;
    }

    public bool HasExistingTranslation(int index)
    {
        return LineID != -1;
    }

    public void SetTranslationID(int index, int lineID)
    {
        this.LineID = lineID;
    }

    public string GetOwner(int index)
    {
        return string.Empty;
    }

    public bool OwnerIsPlayer(int index)
    {
        return false;
    }

    public AC_TextType GetTranslationType(int index)
    {
        return AC_TextType.MenuElement;
    }


    public string GetTranslation()
    {
        // Looks up the text for the current language by both the source line and its ID.
        return KickStarter.runtimeLanguages.GetTranslation(Line, LineID, Options.GetLanguage());
    }
}
