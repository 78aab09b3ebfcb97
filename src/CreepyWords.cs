/*
 * Lazily yields the words of a localized label, cycling through them, until their combined length
 * reaches at least 432 characters.
 */
using System.Collections.Generic;
using UnityEngine;
using AC;

public class CreepyWords : MonoBehaviour
{
    public IEnumerable<string> GetAllWords()
    {
        MenuLabel creepyMessageLabel = PlayerMenus.GetElementWithName("AudioAnalysis", "CreepyMessage") as MenuLabel;
        string[] translated = creepyMessageLabel.GetLabel(0, Options.GetLanguage()).Split(' ');
        int wordIterator = 0;
        // For example, if every word has 5 letters, 86 words leave 2 characters, so the loop
        // yields 87 words.
        for (int charactersLeft = 432; charactersLeft > 0; wordIterator++)
        {
            string word = translated[wordIterator % translated.Length];
            charactersLeft -= word.Length;
            yield return word;
        }
    }
}
