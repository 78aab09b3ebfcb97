/*
 * Drives which tape record the audio analysis screen shows. The 1-based record number lives in the
 * Adventure Creator variable RecordingNumber; Next and Previous clicks clamp it into range, and
 * each change pushes the chosen record to the player and waveform, updates button visibility and
 * fires the name and word callbacks. Loading a save or switching language reloads every record,
 * and the custom message lines are appended to the editable second record once the Exported File
 * puzzle is solved.
 */
using AC;
using UnityEngine;

public class TapeRecordSelection : MonoBehaviour
{
    public Variables Variables;
    public WaveformRenderer WaveformRenderer;
    public RecordingPlayer Player;
    public CallAL LoadWords;
    public CallAL SetRecordName;

    public TapeRecords TapeRecords;
    public TapeRecords CustomMessageRecords;

    private ClickInteractions interactions;
    
    private GVar recordNumberVariable;
    /// <summary>
    /// Backed by the variable fetched in OnEnable, which Unity runs before Start, so reads here are
    /// valid from Start on.
    /// </summary>
    private int recordNumber
    {
        get => recordNumberVariable.IntegerValue;
        set => recordNumberVariable.SetValue(value, SetVarMethod.SetValue);
    }

    private Record EditableRecord => TapeRecords.Records[1];

    private bool hasRunStart;

    public void Start()
    {
        TapeRecords.LoadResources();
        hasRunStart = true;
        OnSaveLoaded();
    }

    public void OnEnable()
    {
        recordNumberVariable = Variables.GetVariable("RecordingNumber");

        interactions = new ClickInteractions("AudioAnalysis");
        interactions.Add("Next", () => ChangeRecord(GetValidRecord(1)));
        interactions.Add("Previous", () => ChangeRecord(GetValidRecord(-1)));
        interactions.Register();

        EventManager.OnFinishLoading += OnSaveLoaded;
        EventManager.OnChangeLanguage += OnLanguageChanged;

        if (hasRunStart) OnSaveLoaded();
    }

    public void OnDisable()
    {
        interactions.Unregister();

        EventManager.OnFinishLoading -= OnSaveLoaded;
        EventManager.OnChangeLanguage -= OnLanguageChanged;
    }

    /// <summary>
    /// Clamps to 1..Records.Length: with 3 records, Next on record 3 gives 3, which ChangeRecord
    /// then ignores.
    /// </summary>
    private int GetValidRecord(int numberChange)
    {
        return Mathf.Clamp(recordNumber + numberChange, 1, TapeRecords.Records.Length);
    }

    private void ChangeRecord(int newNumber)
    {
        if (newNumber == recordNumber) return;
        recordNumber = newNumber;
        RecordChanged();
    }

    private void RecordChanged()
    {
        Record currentRecord = TapeRecords.Records[recordNumber - 1];
        Player.ChangeRecord(currentRecord);
        WaveformRenderer.ChangeRecord(currentRecord);
        SetButtonVisibility();
        SetRecordName.Call("Record changed");
        LoadWords.Call("Record changed");
    }

    private void SetButtonVisibility()
    {
        interactions.Get("Previous").IsVisible = recordNumber != 1;
        interactions.Get("Next").IsVisible = recordNumber != TapeRecords.Records.Length;

        PlayerMenus.GetMenuWithName("AudioAnalysis").ResetVisibleElements();
    }

    /// <summary>
    /// To be called when a message is selected from the RecordWordsList.
    /// </summary>
    public void AddProcessedMessage()
    {
        // Save index of the last spoken line to play from it
        int lastSpokenIndex = EditableRecord.AllLines.Count - 1;

        // The line count is captured before this call, so with 5 existing lines the player is
        // later sent to index 5, the first appended line.
        AddCustomMessageDialogue();

        Player.ChangeRecord(EditableRecord);
        // Must follow ChangeRecord, whose Stop resets the clip index to 0.
        Player.SkipTo(lastSpokenIndex + 1, 0);
        WaveformRenderer.ChangeRecord(EditableRecord);
    }

    private void OnSaveLoaded()
    {
        // Start has not yet loaded the records, so a save loaded earlier is handled when Start
        // calls this itself.
        if (!hasRunStart) return;

        UpdateRecordDialogue();
        RecordChanged();
    }

    private void OnLanguageChanged(int language)
    {
        TapeRecords.LoadResources();
        // The player, waveform and words take the reloaded record.
        RecordChanged();
    }

    /// <summary>
    /// Called when loading a save.
    /// </summary>
    private void UpdateRecordDialogue()
    {
        if (PuzzleFlags.IsSolved("Exported File"))
        {
            // Load the custom Record.
            TapeRecords.LoadResources();
            AddCustomMessageDialogue();
        }
        else
        {
            // Remove the extra lines added to the last record (if loading from a previously run)
            EditableRecord.RemoveAppendedDialogue();
            // RemoveAppendedDialogue does not rebuild AllLines, so this reload is what drops the
            // extra lines.
            TapeRecords.LoadResources();
        }
    }

    private void AddCustomMessageDialogue()
    {
        EditableRecord.AppendDialogue(CustomMessageRecords.Records[0].DialogueLines);
    }
}
