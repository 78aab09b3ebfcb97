/*
 * Shows a blinking, translated ring text and plays a Sound at a fixed interval, fading the sound
 * out while the sceneChange ActionList runs. fTimer is written into global variable 32 on each
 * download event and every frame, and is read back from it on each upload event; Start also reads
 * it once. As ITranslatable, it exposes RingText as a single menu-element line.
 */
using UnityEngine;
using AC;
using UnityEngine.UI;

public class PhoneRing : MonoBehaviour, ITranslatable
{
    public string RingText;
    private Text tText;
    private Sound sound;

    /// <summary>
    /// Seconds between toggles; each toggle flips the text's visibility, so a full on/off cycle
    /// takes twice this long.
    /// </summary>
    public float fClock;
    public bool playOnStart = false;
    private float fTimer = 0;

    private float volume = 1;

    public ActionListAsset sceneChange;

    private GVar linkedTimer;

    public int translationID;

    // Use this for initialization
    void Start()
    {
        linkedTimer = KickStarter.variablesManager.GetVariable(32);
        tText = GetComponent<Text>();
        sound = GetComponent<Sound>();
        sound.ForceUpdateVolume();
        // With playOnStart, the ring begins visible and sounding and the stored timer is zeroed;
        // the OnUpload call below then loads that 0 into fTimer.
        if (playOnStart)
        {
            UpdateText(true);
            playOnStart = false;
            sound.Play();
            linkedTimer.floatVal = 0;
        }
        else
        {
            UpdateText(false);
        }
        OnUpload(linkedTimer, null);
    }

    // Update is called once per frame
    void Update()
    {
        if (KickStarter.actionListAssetManager.IsListRunning(sceneChange))
        {
            // volume starts at 1 and drops by 1 per second while the list runs, reaching 0 after
            // about a second.
            volume -= Time.deltaTime;
            sound.SetVolume(volume);
        }

        if (fTimer >= fClock)
        {
            fTimer = 0;

            //trigger ringing
            UpdateText(!tText.enabled);
            // The sound starts only when the text turns on and is not already playing, so an off
            // phase does not stop a ring that is in progress.
            if(tText.enabled)
                if (!sound.IsPlaying())
                    sound.Play();
        }
        OnDownload(linkedTimer, null);
        fTimer += Time.deltaTime;
    }

    private void UpdateText(bool enabled)
    {
        tText.enabled = enabled;
        tText.text = KickStarter.runtimeLanguages.GetTranslation(RingText, translationID, Options.GetLanguage());
    }

    private void OnEnable()
    {
        EventManager.OnDownloadVariable += OnDownload;
        EventManager.OnUploadVariable += OnUpload;
    }

    private void OnDisable()
    {
        EventManager.OnDownloadVariable -= OnDownload;
        EventManager.OnUploadVariable -= OnUpload;
    }

    void OnDownload(GVar variable, Variables variables)
    {
        if(variable.id == 32)
        {
            variable.floatVal = fTimer;
        }
    }

    void OnUpload(GVar variable, Variables variables)
    {
        if (variable.id == 32)
        {
            fTimer = variable.floatVal;
        }
    }

    // ITranslatable implementation - required to translate the RingText string
    public string GetTranslatableString(int index)
    {
        return RingText;
    }

    public int GetTranslationID(int index)
    {
        return translationID;
    }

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
        // Any translationID of -1 or lower counts as having no assigned line.
        return (translationID > -1);
    }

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
