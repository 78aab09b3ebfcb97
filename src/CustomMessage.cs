/*
 * Builds a message from word buttons the player clicks and mirrors it into the global text
 * variable CurrentCustomMessage. When a save loads, it rebuilds the row of buttons from that
 * variable. Clicks on the menu's Clear, EraseLast and ProcessMessage buttons are routed through
 * ClickInteractions. Process hands the text to MessageProcess, which must have been created in
 * Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using AC;

public class CustomMessage : MonoBehaviour
{
    public Variables Variables;
    public Variables AnalysisVariables;
    public Transform MessagePanel;
    public CallAL WrongRecord;
    public CallAL ProcessActionList;
    public GameObject ButtonTemplate;
    GVar recordingNumber;
    private ClickInteractions interactions;
    private MessageProcess process;
    GVar currentMessageVariable;

    List<MessageWord> words = new List<MessageWord>();
    public string CurrentMessage
    {
        get => currentMessageVariable.TextValue;
        set => currentMessageVariable.SetStringValue(value, -1);
    }

    /// <summary>
    /// Unity runs OnEnable before Start on the first activation, so this flag skips the rebuild
    /// there and lets Start do it once the process exists.
    /// </summary>
    private bool hasRunStart = false;
    public void Start()
    {
        process = new MessageProcess(AnalysisVariables);
        hasRunStart = true;
        OnSaveLoaded();
    }

    public void OnEnable()
    {
        recordingNumber = Variables.GetVariable("RecordingNumber");
        currentMessageVariable = Variables.GetVariable("CurrentCustomMessage");
        interactions = new ClickInteractions("AudioAnalysis");
        interactions.Add("Clear", Clear);
        interactions.Add("EraseLast", EraseLast);
        interactions.Add("ProcessMessage", Process);

        interactions.Register();

        EventManager.OnFinishLoading += OnSaveLoaded;
        EventManager.OnChangeLanguage += OnLanguageChanged;
        if (hasRunStart)
        {
            OnSaveLoaded();
        }
    }

    public void OnDisable()
    {
        interactions.Unregister();

        EventManager.OnFinishLoading -= OnSaveLoaded;
        EventManager.OnChangeLanguage -= OnLanguageChanged;
    }

    private void OnSaveLoaded()
    {
        if (!hasRunStart) return;
        SetMessage(CurrentMessage);
    }

    private void OnLanguageChanged(int language)
    {
        // Clearing also writes an empty string into CurrentCustomMessage.
        Clear();
    }

    private void Process()
    {
        process.Process(CurrentMessage);

        ProcessActionList.Call("Process message");
    }

    public void RegisterAvailableWord(Button wordButton)
    {
        // Words can only be added while RecordingNumber is 2; on other recordings a click only
        // calls the WrongRecord action list.
        if (recordingNumber.IntegerValue != 2)
        {
            wordButton.onClick.AddListener(() =>
            {
                WrongRecord.Call("Editing wrong record");
            });
            return;
        }

        wordButton.onClick.AddListener(() =>
        {
            AddWordToMessage(wordButton);
        });
    }

    public void UnregisterAvailableWord(Button wordButton)
    {
        wordButton.onClick.RemoveAllListeners();
    }

    public void SetFinalMessage()
    {
        // Relies on Process having run first, because MessageProcess picks its translator there.
        process.UpdateFinalMessage(AnalysisVariables.GetVariable("NormalizeIteration").IntegerValue);
        string finalMessage = AnalysisVariables.GetVariable("FinalMessage").TextValue;
        SetMessage(finalMessage);
    }

    private void SetMessage(string message)
    {
        Clear();
        if (!string.IsNullOrEmpty(message))
        {
            // Words rebuilt from saved text get a template button and, like words added by
            // clicking, the Erase listener.
            foreach (string word in message.Split(' '))
            {
                GameObject wordObject = Instantiate(ButtonTemplate, MessagePanel);
                MessageWord messageWord = new MessageWord(wordObject, word);
                messageWord.AddListener(Erase);
                words.Add(messageWord);
            }
        }

        SetMessageFromWords();
    }

    private void SetMessageFromWords()
    {
        // With no words this stores an empty string.
        CurrentMessage = string.Join(" ", words.Select(x => x.text));
    }

    private void AddWordToMessage(Button wordButton)
    {
        MessageWord word = new MessageWord(Instantiate(wordButton.gameObject, MessagePanel), null);
        word.AddListener(Erase);

        words.Add(word);
        SetMessageFromWords();
    }

    private void Erase(MessageWord messageWord)
    {
        Destroy(messageWord.button.gameObject);
        words.Remove(messageWord);
        SetMessageFromWords();
        KickStarter.playerMenus.FindFirstSelectedElement(null);
    }

    private void EraseLast()
    {
        if (words.Count > 0)
        {
            Erase(words[words.Count - 1]);
        }
    }

    private void Clear()
    {
        // Destroy takes effect at the end of the frame, but the list entry is removed at once, so
        // the loop ends.
        while (words.Count > 0)
        {
            Destroy(words[0].button.gameObject);
            words.Remove(words[0]);
        }
        SetMessageFromWords();
    }
}
