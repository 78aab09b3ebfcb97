using AC;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

/// <summary>
/// A script to store variables for the current record and play it from the interface.
/// </summary>
public class RecordingPlayer : WaitableScript
{
    public Variables variables;
    public AudioSource audioSource;
    public CustomSlider timeSlider;
    public Text subtitles;
    public WaveformScroller waveformScroller;
    public CallAL playingStateChanged;

    private GVar playPosition;
    private ClickInteractions interactions;
    private int clipIndex;
    private float clipPausePosition;

    /// <summary>
    /// The state lives in an Adventure Creator variable, and each change notifies the action list
    /// so the interface can update.
    /// </summary>
    private bool IsPlayingRecording
    {
        get => variables.GetVariable("IsPlaying").BooleanValue;
        set
        {
            variables.GetVariable("IsPlaying").BooleanValue = value;
            playingStateChanged.Call("Recordplayer state changed");
        }
    }

    public Record CurrentRecord;

    private bool hasStoppedAtEnd;

    public void Awake()
    {
        playPosition = variables.GetVariable("PlayPosition");
    }

    public void Start()
    {
        timeSlider.onValueChanged.AddListener(PlayFrom);
    }

    public void OnEnable()
    {
        // A new set is made on each enable and unregistered on disable, so the buttons never stay
        // registered twice.
        interactions = new ClickInteractions("AudioAnalysis");
        interactions.Add("PlayPause", PlayPause);
        interactions.Add("Stop", Stop);
        interactions.Register();
    }

    public void OnDisable()
    {
        interactions.Unregister();
    }

    public void PlayPause()
    {
        if (IsPlayingRecording) Pause();
        else
        {
            // After the end has been reached, Play starts the tape again from the beginning
            // instead of staying on the last clip.
            if (hasStoppedAtEnd)
            {
                clipIndex = 0;
                clipPausePosition = 0;
            }
            PlayFrom(clipIndex, clipPausePosition);
        }
    }

    private void PlayFrom(int newClipIndex, float time)
    {
        // An index past the last clip marks the end and starts nothing, so the audio source keeps
        // the clip it had.
        if (newClipIndex >= CurrentRecord.Clips.Count)
        {
            hasStoppedAtEnd = true;
            return;
        }

        SkipTo(newClipIndex, time);

        audioSource.Play();
        // Reads clipIndex after SkipTo has set it, so the subtitle always matches the clip just
        // loaded.
        subtitles.text = CurrentRecord.Dialogue(clipIndex);
        IsPlayingRecording = true;
    }

    /// <summary>
    /// Finds the indices of the clips and index based on where the time is.
    /// Used when the user moves the slider around the clips.
    /// </summary>
    /// <param name="secondsIn">The total number of seconds in which to 'PlayFrom'.</param>
    private void PlayFrom(float secondsIn)
    {
        // Work out the appropriate indexes given the number of `secondsIn`
        int newClipIndex = 0;
        // Subtracts whole clip lengths until a clip is longer than what is left. With clips of 3s
        // and 4s, 5s becomes clip 1 at 2s. A time past the end gives Clips.Count, and AudioClip
        // clamps that to the last clip.
        for (; newClipIndex < CurrentRecord.Clips.Count; ++newClipIndex)
        {
            float currentClipLength = CurrentRecord.AudioClip(newClipIndex).length;
            if (currentClipLength > secondsIn)
            {
                // found clipIndex for current time
                break;
            }
            else
            {
                // Still looking for clipIndex -> decrease current time
                secondsIn -= currentClipLength;
            }
        }

        // Dragging the slider during playback keeps playing from the new place; while paused it
        // only moves the position.
        if (IsPlayingRecording)
        {
            PlayFrom(newClipIndex, secondsIn);
            return;
        }

        SkipTo(newClipIndex, secondsIn);
    }

    public void Pause()
    {
        if (!IsPlayingRecording) return;

        IsPlayingRecording = false;
        // The pause position must be read before the audio is paused, and Play resumes from it.
        clipPausePosition = audioSource.time;

        subtitles.text = "";

        audioSource.Pause();
    }

    public void Stop()
    {
        IsPlayingRecording = false;
        clipPausePosition = 0;
        clipIndex = 0;

        subtitles.text = "";

        audioSource.Stop();
    }

    public void ChangeRecord(Record currentRecord)
    {
        CurrentRecord = currentRecord;
        // Stop runs before the new length is shown, so no clip index from the old record carries
        // over.
        Stop();
        playPosition.FloatValue = 0;
        variables.GetVariable("PlayPosition_Max").FloatValue = CurrentRecord.Length;
    }

    /// <summary>
    /// Causes the current line to change to `newClipIndex`.
    /// </summary>
    /// <remarks>Does not cause the audio to begin playing.</remarks>
    public void SkipTo(int newClipIndex, float time)
    {
        clipIndex = newClipIndex;
        audioSource.clip = CurrentRecord.AudioClip(clipIndex);
        // Setting audioSource.time beyond the clip length makes Unity report an error, so callers
        // pass positions inside the clip.
        audioSource.time = time;
        clipPausePosition = time;
        hasStoppedAtEnd = false;
    }

    public void Update()
    {
        // The recording also pauses while the game is paused.
        if (KickStarter.stateHandler.gameState == GameState.Paused)
        {
            Pause();
        }

        // Clips.Count - 1 means the last clip is playing now, not that the tape is past the end.
        bool endOfRecord = clipIndex >= CurrentRecord.Clips.Count - 1;

        if (IsPlayingRecording && !audioSource.isPlaying)
        {
            // Only play another clip if one is available, otherwise Pause audio playback
            if (!endOfRecord)
            {
                PlayFrom(clipIndex + 1, 0f);
            }
            else
            {
                Pause();
                // The position is set to the end of the last clip, so the slider stays at full
                // length instead of going back to zero.
                clipPausePosition = CurrentRecord.Clips.Last().length;
                hasStoppedAtEnd = true;
            }
        }

        // Runs every frame, so the slider and the waveform keep following the audio.
        playPosition.FloatValue = GetCurrentTime();
        waveformScroller.ScrollTo(playPosition.FloatValue / CurrentRecord.Length);
    }

    /// <summary>
    /// Calculates the current time in the tape.
    /// </summary>
    /// <remarks>This is achieved by looping over the length of each clip from the first clip until the current one and
    /// adding the length from when the clip previously paused to the time of the current clip so far.</remarks>
    private float GetCurrentTime()
    {
        // Adds the lengths of all earlier clips to the place in the current clip. With clips of 3s
        // and 4s, 1s into clip 1 gives 4s.
        float time = 0;
        for (int i = 0; i < clipIndex; i++)
        {
            time += CurrentRecord.AudioClip(i).length; // Find the length of all clips before this one
        }

        // Add current time on the current clip to the time.
        if (IsPlayingRecording) time += audioSource.time;
        else time += clipPausePosition;

        return time;
    }

    public override void Run()
    {
        PlayPause();
    }

    public override void Skip()
    {
        Stop();
        playPosition.FloatValue = 0;
    }

    /// <summary>
    /// A waiting action finishes as soon as playback stops or pauses.
    /// </summary>
    public override bool IsFinished() => !IsPlayingRecording;
}
