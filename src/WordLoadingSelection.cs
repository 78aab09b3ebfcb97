/*
 * A waitable step that loads one chosen word set into LoadAvailableWords: record words, error
 * words, creepy words taken from the sibling CreepyWords component, or none. Run starts the load
 * and Skip uses the matching skip method. Completion is reported by LoadAvailableWords.IsFinished.
 */
using AC;
using System.Collections.Generic;
using UnityEngine;

public class WordLoadingSelection : WaitableScript
{
    public LoadAvailableWords LoadAvailableWords;

    public Words SelectedWords;

    public enum Words
    {
        Record,
        Error,
        Creepy,
        Empty
    }

    public override void Run()
    {
        switch (SelectedWords)
        {
            case Words.Record:
                LoadAvailableWords.LoadRecordWords();
                break;
            case Words.Error:
                LoadAvailableWords.LoadErrorWords();
                break;
            case Words.Creepy:
                // The creepy words are fetched fresh on every Run or Skip, not cached.
                IEnumerable<string> words = GetComponent<CreepyWords>().GetAllWords();

                LoadAvailableWords.LoadCreepyMessageWords(words);
                break;
            case Words.Empty:
                LoadAvailableWords.Clear();
                break;
        }
    }

    public override void Skip()
    {
        switch (SelectedWords)
        {
            case Words.Record:
                LoadAvailableWords.SkipRecordWords();
                break;
            case Words.Error:
                LoadAvailableWords.SkipErrorWords();
                break;
            case Words.Creepy:
                IEnumerable<string> words = GetComponent<CreepyWords>().GetAllWords();

                LoadAvailableWords.SkipCreepyWords(words);
                break;
            case Words.Empty:
                LoadAvailableWords.Clear();
                break;
        }
    }

    public override bool IsFinished()
    {
        // Completion depends only on LoadAvailableWords, not on which set was chosen.
        return LoadAvailableWords.IsFinished;
    }
}
