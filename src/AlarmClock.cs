/*
 * Blinks a UI Text on and off at a fixed interval, plays a sound each time the text appears, and
 * exposes the blinking text as a single translatable line. Update counts timerEndTime down by
 * frame time. When it reaches zero, Update resets it to fClock, flips the Text's visibility and
 * reloads its translated text. TurnOn and TurnOff enable or disable the component and restart or
 * silence it.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class AlarmClock : MonoBehaviour, ITranslatable
{
    public int translationID = -1;

    public string BeepText;

    private Text tAlarmText;
    private Sound alarmSound;

    public float fClock;
    private float timerEndTime;

    void Start()
    {
        tAlarmText = GetComponent<Text>();
        alarmSound = GetComponent<Sound>();
        alarmSound.ForceUpdateVolume();

        // The text starts hidden, so the first toggle in Update shows it and plays the sound.
        tAlarmText.enabled = false;
    }

    void TurnOn()
    {
        GetComponent<AlarmClock>().enabled = true;
        RestartTimer();
    }

    void TurnOff()
    {
        GetComponent<AlarmClock>().enabled = false;
        tAlarmText.enabled = false;
        alarmSound.Stop();
    }

    void Update()
    {
        // With fClock at 0 the timer goes negative after one frame, so the text flips every frame.
        if (timerEndTime <= 0f)
        {
            RestartTimer();

            tAlarmText.enabled = !tAlarmText.enabled; // Toggles
            // The translation is fetched again on every toggle, so a language change shows up at
            // the next blink.
            tAlarmText.text = KickStarter.runtimeLanguages.GetTranslation(BeepText, translationID, Options.GetLanguage());

            if (tAlarmText.enabled)
            {
                alarmSound.Play();
            }
        }

        timerEndTime -= Time.deltaTime;
    }

    private void RestartTimer()
    {
        timerEndTime = fClock;
    }

    public string GetTranslatableString(int index)
    {
        return BeepText;
    }

    public int GetTranslationID(int index)
    {
        return translationID;
    }

    #region ITranslatable implementation

    public int GetNumTranslatables()
    {
        return 1;
    }

    public bool CanTranslate(int index)
    {
        return !string.IsNullOrEmpty(GetTranslatableString(index));
    }

    public bool HasExistingTranslation(int index)
    {
        // The default translationID of -1 counts as having no translation yet.
        return translationID > -1;
    }

    #endregion

    public void SetTranslationID(int index, int lineID)
    {
        translationID = lineID;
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
}
