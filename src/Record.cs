using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// An Adventure Creator acetate has a specific structure - a parent folder with several child Action objects.
/// This is built as a representation of this within Unity's inspector view and allows the many audio clips to be loaded and referenced via this.
/// </summary>
/// <remarks>
/// Running "LoadResources" is required to then link up the dialogue lines to their associated audio clips and words.
///
/// When setting up the records: when setting up the words manually it is very important to set the case correctly. Use a monospaced font in AC to be able to check this.
/// </remarks>
[Serializable]
public class Record
{
    /// <summary>
    /// A separate list is needed for the translation portion - this will include the 'created dialogue'.
    /// </summary>
    public List<string> AllLines { get; private set; }
    
    public List<AudioClip> Clips { get; private set; }
    public List<string> Words { get; private set; }

    public string Title;
    public List<string> DialogueLines;

    /// <summary>
    /// Set this if intending to use a readable as the 'spoken line'.
    /// </summary>
    public AudioClip Custom;

    /// <summary>
    /// A missing clip counts as zero seconds, so the length stays defined.
    /// </summary>
    public float Length =>
        Clips.Sum(x => x == null ? 0 : x.length);

    public AudioClip AudioClip(int clipIndex)
    {
        // A clip index out of range is clamped to the first or last clip.
        return Clips[Mathf.Clamp(clipIndex, 0, Clips.Count - 1)];
    }

    public string Dialogue(int clipIndex)
    {
        int index = Mathf.Clamp(clipIndex, 0, AllLines.Count - 1);
        string untranslatedDialogue = AllLines[index];

        string actualLine = AC.KickStarter.runtimeLanguages.GetTranslation(untranslatedDialogue);
        
        // Remove the character name preceding each line
        int spaceIndex = actualLine.IndexOf(' ');
        return actualLine.Substring(spaceIndex + 1);
    }

    private List<string> addedDialogue { get; } = new List<string>();

    public void LoadResources()
    {
        // Reloading joins the added lines onto the base lines every time, so they persist until
        // they are removed.
        AllLines = DialogueLines.Concat(addedDialogue).ToList();
        Clips = new List<AudioClip>(AllLines.Count);
        List<string> words = new List<string>();
        foreach (string line in AllLines)
        {
            // With a Custom clip, each line uses that clip, and no words are collected.
            if (!Custom)
            {
                try
                {
                    int lineID = AC.KickStarter.speechManager.GetLine(line).lineID;
                    Clips.Add(AC.KickStarter.runtimeLanguages.GetSpeechAudioClip(lineID, "TAPE"));
                    string[] splitLine = AC.KickStarter.runtimeLanguages.GetTranslation(line, lineID, AC.Options.GetLanguage()).Split(' ');
                    // Skip(1) drops the speaker name, and the punctuation trimming turns words
                    // into pieces the message builder can use.
                    words.AddRange(splitLine.Skip(1).Select(x => x.Trim(',', '.', '!', '¡', '?', '\\', '"', '¿', '„', '”', ':')).Where(x => x != ""));
                }
                catch (Exception)
                {
                    Debug.LogWarning($"Unable to retrieve line ID and clip for {line}");
                    // The line keeps its place with a missing clip, so later lines keep theirs.
                    Clips.Add(null);
                }
            }
            else
            {
                Clips.Add(Custom);
            }
        }

        Words = words;
    }

    public void AppendDialogue(List<string> dialogueLines)
    {
        // The lines are added only once, even when this is called again.
        if (dialogueLines.Any(x => addedDialogue.Contains(x))) return;

        addedDialogue.AddRange(dialogueLines);
        LoadResources();
    }

    /// <summary>
    /// The record is not reloaded here; the removal only takes effect at the next LoadResources.
    /// </summary>
    public void RemoveAppendedDialogue()
    {
        if (addedDialogue.Count > 0)
            addedDialogue.Clear();
    }
}
