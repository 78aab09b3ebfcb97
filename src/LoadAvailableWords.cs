/*
 * Fills a panel with word buttons and hands each one to CustomMessage. The words are either the
 * current recording's distinct words, thirty random error strings, or a supplied list. Global
 * variables hold the shared state. IsAnimatingWords decides whether words appear one by one inside
 * a cutscene. HighestFinishedAnalyze records the highest recording whose words have been fully
 * shown, so each recording animates only once. The Skip methods stop any running reveal and run
 * the same routine at once with no delay.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AC;
using UnityEngine;
using UnityEngine.UI;

public class LoadAvailableWords : MonoBehaviour
{
    public RecordingPlayer Player;
    public Variables Variables;
    public Transform WordsPanel;
    public GameObject WordTemplate;
    public CustomMessage CustomMessage;
    public bool IsFinished;
    /// <summary>
    /// Each property looks up its global variable on every access, so values written elsewhere are
    /// seen immediately.
    /// </summary>
    bool IsAnimatingWords { get => Variables.GetVariable("IsAnimatingWords").BooleanValue; set => Variables.GetVariable("IsAnimatingWords").BooleanValue = value; }
    int RecordingNumber { get => Variables.GetVariable("RecordingNumber").IntegerValue; set => Variables.GetVariable("RecordingNumber").IntegerValue = value; }
    int HighestFinishedAnalyze { get => Variables.GetVariable("HighestFinishedAnalyze").IntegerValue; set => Variables.GetVariable("HighestFinishedAnalyze").IntegerValue = value; }
    bool HasShownCreepyMessage { get => Variables.GetVariable("HasShownCreepyMessage").BooleanValue; set => Variables.GetVariable("HasShownCreepyMessage").BooleanValue = value; }

    public void LoadRecordWords()
    {
        // For example, RecordingNumber 3 with HighestFinishedAnalyze 2 animates; once the reveal
        // finishes, reloading recording 3 shows its words at once.
        IsAnimatingWords = RecordingNumber > HighestFinishedAnalyze;
        LoadWords(GetRecordWords());
    }

    public void LoadErrorWords()
    {
        IsAnimatingWords = true;
        LoadWords(GetErrorWords());
    }

    public void LoadCreepyMessageWords(IEnumerable<string> words)
    {
        IsAnimatingWords = !HasShownCreepyMessage;
        LoadWords(words, 0.025f);
    }

    public void Clear()
    {
        // A running animation is stopped, and the cutscene it started is ended here instead.
        if (wordsRoutine != null)
        {
            StopCoroutine(wordsRoutine);
            // This matches the StartCutscene in LoadWordsRoutine, which only runs when animating.
            if (IsAnimatingWords) KickStarter.stateHandler.EndCutscene();
        }
        IsAnimatingWords = false;
        RemoveAllWords();
        IsFinished = true;
    }

    #region Load Words

    private void LoadWords(IEnumerable<string> words, float delay = 0.25f)
    {
        IsFinished = false;
        // ToList evaluates the word source once, so random error words are generated a single time
        // per load.
        wordsRoutine = StartCoroutine(LoadWordsRoutine(words.ToList(), delay));
    }

    Coroutine wordsRoutine;
    private IEnumerator LoadWordsRoutine(List<string> words, float delay = 0.25f)
    {
        if (IsAnimatingWords)
        {
            KickStarter.stateHandler.StartCutscene();
        }

        RemoveAllWords();

        // Each yielded WaitForSeconds pauses the reveal. When not animating, nothing is yielded
        // and every word is added in the same frame.
        foreach (WaitForSeconds paddingTime in AddWordElements(words, delay))
        {
            yield return paddingTime;
        }

        if (IsAnimatingWords)
        {
            KickStarter.stateHandler.EndCutscene();
        }

        // Reaching the end marks the current recording as finished, whichever word source was
        // loaded.
        if (RecordingNumber > HighestFinishedAnalyze)
        {
            HighestFinishedAnalyze = RecordingNumber;
        }

        IsAnimatingWords = false;
        IsFinished = true;
        wordsRoutine = null;
    }

    public void RemoveAllWords()
    {
        // Destroy is deferred to the end of the frame, so the panel's children can be iterated
        // while they are destroyed.
        foreach (Transform wordObject in WordsPanel.transform)
        {
            CustomMessage.UnregisterAvailableWord(wordObject.GetComponent<Button>());
            Destroy(wordObject.gameObject);
        }
    }

    private IEnumerable<WaitForSeconds> AddWordElements(List<string> words, float delay)
    {
        foreach (string word in words)
        {
            GameObject wordObject = Instantiate(WordTemplate, Vector3.zero, Quaternion.identity, WordsPanel);
            wordObject.transform.localPosition = wordObject.transform.localPosition.WithZ(0);
            wordObject.GetComponentInChildren<Text>().text = word.ToUpper();
            CustomMessage.RegisterAvailableWord(wordObject.GetComponent<Button>());
            // Skip passes a delay of 0, which also disables the pauses.
            if (IsAnimatingWords && delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
        }
    }

    #endregion

    #region Skip Words

    public void SkipRecordWords()
    {
        Skip(GetRecordWords());
    }

    public void SkipErrorWords()
    {
        Skip(GetErrorWords());
    }

    public void SkipCreepyWords(IEnumerable<string> words)
    {
        Skip(words);
    }

    private void Skip(IEnumerable<string> words)
    {
        if (wordsRoutine != null)
        {
            StopCoroutine(wordsRoutine);
        }
        // With a delay of 0 the routine never yields, so a single MoveNext runs it to completion,
        // including its cutscene start and end when IsAnimatingWords is still set.
        LoadWordsRoutine(words.ToList(), 0).MoveNext();
    }

    #endregion

    #region Words to Load

    private IEnumerable<string> GetRecordWords()
    {
        // Words are uppercased before Distinct, so entries differing only in case collapse into
        // one, and the result is sorted alphabetically.
        return Player.CurrentRecord.Words.Select(x => x.ToUpper()).Distinct().OrderBy(x => x);
    }

    private const string errorLetters = "ABCDEFGHIJKLMNOPQRSTUVXYZ0123456789-+/*\"/\\";
    private IEnumerable<string> GetErrorWords()
    {
        StringBuilder builder = new StringBuilder();
        for (int j = 0; j < 30; j++)
        {
            builder.Clear();
            // The integer Random.Range excludes its upper bound, so each error word has 1 to 8
            // characters drawn from errorLetters.
            int length = Random.Range(1, 9);
            for (int i = 0; i < length; i++)
            {
                builder.Append(errorLetters[Random.Range(0, errorLetters.Length)]);
            }
            yield return builder.ToString();
        }
    }

    #endregion
}
