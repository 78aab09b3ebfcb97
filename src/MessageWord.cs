using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A button which represents a single word of the message.
/// </summary>
/// <remarks>
/// This gets created for each individual word in the open view of the RecordWordsList.
/// </remarks>
internal class MessageWord
{
    /// <summary>
    /// The button comes from the copied object, so clicks on that object reach this word.
    /// </summary>
    public Button button;
    public string text;

    /// <param name="copiedWord">A blank button used to be spawn and able to add new buttons.</param>
    /// <param name="changedText">The text to display for this message.</param>
    public MessageWord(GameObject copiedWord, string changedText = null)
    {
        button = copiedWord.GetComponent<Button>();

        Text buttonText = copiedWord.GetComponentInChildren<Text>();
        // When no new text is given, the text already on the copy is kept and becomes the word.
        if (changedText != null) buttonText.text = changedText;
        this.text = buttonText.text;
    }

    public void AddListener(System.Action<MessageWord> action)
    {
        // The callback receives this word, so one handler can serve every button.
        button.onClick.AddListener(() => action.Invoke(this));
    }
}
