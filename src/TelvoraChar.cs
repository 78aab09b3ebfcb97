/*
 * Attached to an AC character, this helper does five jobs. It rewrites expression tags in speech
 * based on the portrait shown, and snaps the camera when the player teleports. It registers the
 * character with footstep trigger zones while enabled, and plays a closing footstep when any
 * character ends a path. It assigns the scene's footstep sounds and reverb once the footsteps
 * bundle is loaded. OnEnable and OnDisable pair the subscriptions with trigger registration and
 * removal; footstep sounds load immediately and again whenever Footsteps signals it has finished
 * loading.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Order 1 runs this component's event functions after those of scripts at the default order 0.
/// </summary>
[DefaultExecutionOrder(1)]
public class TelvoraChar : MonoBehaviour
{
    public AC.ActionListAsset m_NotebookInquiry;
    public AC.Cutscene m_NotebookInquiryCutscene;
    public AC.ActionListAsset m_NotebookEnd;
    public AC.Cutscene m_NotebookEndCutscene;

    public bool NoGreyedOutNotes = false;

    [HideInInspector]
    public int PortraitVariationBase;
    [HideInInspector]
    public int[] PortraitVariations;

    /// <summary>
    /// PortraitVariations holds index pairs into the expressions; the first of each pair is replaced
    /// by the second. Pairs are only applied while the base expression's portrait is shown, and
    /// only the first pair that matches takes effect. An odd-length array would index past the end
    /// on its last pair.
    /// </summary>
    public string ProcessSpeech(string _Speech)
    {
        // Worked case: PortraitVariationBase = 0, PortraitVariations = {2, 3},
        // expressions[2].label "Sad", expressions[3].label "Cry". While the shown portrait's
        // texture name equals that of expressions[0], "[expression:Sad] No." becomes
        // "[expression:Cry] No."; every occurrence of the tag is replaced.
        if (PortraitVariations.Length > 0)
        {
            AC.Char character = GetComponent<AC.Char>();
            string portraitName = character.portraitIcon.texture.name;
            // character is dereferenced on the two lines above before the check below is reached.
            string currentExpressionTexureName = character.expressions[PortraitVariationBase].portraitIcon.texture.name;
            if (character && portraitName == currentExpressionTexureName)
            {
                string label1, label2, newSpeech;
                for (int i = 0; i < PortraitVariations.Length; i += 2)
                {
                    label1        = character.expressions[PortraitVariations[i]].label;
                    label2        = character.expressions[PortraitVariations[i + 1]].label;
                    newSpeech     = _Speech.Replace("[expression:" + label1 + "]", "[expression:" + label2 + "]");
                    // A pair whose tag is absent leaves the string unchanged, and the loop moves
                    // on to the next pair.
                    if (newSpeech != _Speech)
                    {
                        return newSpeech;
                    }
                }
            }
        }

        return _Speech;
    }
    /// <summary>
    /// Acts only when this character is the current player and the camera follows the player; the
    /// camera is then moved to its target at once.
    /// </summary>
    private void OnTeleport()
    {
        AC.CustomCamera2D customCamera = AC.KickStarter.mainCamera.GetComponent<AC.CustomCamera2D>();
        if (GetComponent<AC.Char>() == AC.KickStarter.player && customCamera.targetIsPlayer)
        {
            customCamera.MoveCameraInstant();
            customCamera.MoveCameraInstant(); // Calling this twice is required to move the parallax backgrounds correctly.
        }
    }

    /// <summary>
    /// obsToDetect and lastFrameWithins are parallel lists on each AC_Trigger, so every add and
    /// remove touches both at the same index. Example: obsToDetect [A, B] with lastFrameWithins
    /// [true, false]; removing B finds index 1 and leaves [A] and [true]. This runs only for
    /// characters with FootstepSounds among their children, and only for triggers on objects
    /// carrying a FootstepTrigger.
    /// </summary>
    private void RefreshFootstepTriggers(bool _bAdd)
    {
        if (gameObject.GetComponentInChildren<AC.FootstepSounds>())
        {
            FootstepTrigger[] footstepTriggers = FindObjectsOfType<FootstepTrigger>();
            if (footstepTriggers != null && footstepTriggers.Length > 0)
            {
                AC.AC_Trigger[] acTriggers = null;
                foreach (FootstepTrigger footstepTrigger in footstepTriggers)
                {
                    acTriggers = footstepTrigger.gameObject.GetComponents<AC.AC_Trigger>();
                    if (acTriggers != null && acTriggers.Length > 0)
                    {
                        foreach (AC.AC_Trigger acTrigger in acTriggers)
                        {
                            if (acTrigger)
                            {
                                // The Contains check stops a repeated add, such as OnEnable
                                // followed by OnFinishLoading, from registering the object twice.
                                // The new entry's flag starts false.
                                if (_bAdd && !acTrigger.obsToDetect.Contains(gameObject))
                                {
                                    acTrigger.obsToDetect.Add(gameObject);
                                    acTrigger.lastFrameWithins.Add(false);
                                }
                                else if(!_bAdd)
                                {
                                    // The index is read before Remove so that the matching flag
                                    // can be removed at the same position.
                                    int nIndex = acTrigger.obsToDetect.IndexOf(gameObject);
                                    if(nIndex != -1)
                                    {
                                        acTrigger.obsToDetect.Remove(gameObject);
                                        acTrigger.lastFrameWithins.RemoveAt(nIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    // This allows the character to play a footstep sound when they finish
    // moving, unless a footstep has only just started playing.
    public void OnCharEndPath(AC.Char character, AC.Paths path)
    {
        // Uses the character passed by the event, which need not be this one, because the handler
        // is subscribed to every character's path end.
        AC.FootstepSounds footsteps = character.GetComponentInChildren<AC.FootstepSounds>();
        if (footsteps)
        {
            AudioSource audio = footsteps.GetComponent<AudioSource>();
            if(audio)
            {
                // An idle source always plays. Otherwise a footstep 0.1 s into playback is left
                // alone, while one 0.3 s in gets a new footstep played.
                if (!audio.isPlaying || audio.time > 0.25f)
                    footsteps.PlayFootstep();
            }
        }
    }
    private void OnFinishLoading()
    {
        // Re-registers with footstep triggers after AC finishes loading; the duplicate check makes
        // a repeat add do nothing.
        RefreshFootstepTriggers(true);
    }

    private void OnEnable()
    {
        RefreshFootstepTriggers(true);
        AC.EventManager.OnCharacterEndPath += OnCharEndPath;
        AC.EventManager.OnFinishLoading += OnFinishLoading;
        Footsteps.OnFinishLoading += LoadDefaultFootstepSounds;
        // Called right away in case the bundle is already loaded. Otherwise it returns early, and
        // the Footsteps.OnFinishLoading subscription runs it later.
        LoadDefaultFootstepSounds();
    }

    private void OnDisable()
    {
        RefreshFootstepTriggers(false);
        AC.EventManager.OnCharacterEndPath -= OnCharEndPath;
        AC.EventManager.OnFinishLoading -= OnFinishLoading;
        Footsteps.OnFinishLoading -= LoadDefaultFootstepSounds;
    }
    public void LoadDefaultFootstepSounds()
    {
        if (!Footsteps.HasLoadedAssetBundle()) return;

        var footsteps = gameObject.GetComponentInChildren<AC.FootstepSounds>();
        if (footsteps)
        {
            // Reads the statics set by FootstepSettings.OnEnable. The scene's FootstepSettings
            // must have been enabled first for its ground type and reverb to apply.
            footsteps.footstepSounds = Footsteps.GetSoundsForType(FootstepSettings.SceneGroundType);
            var reverbFilter = footsteps.gameObject.GetComponent<AudioReverbFilter>();
            if (reverbFilter)
            {
                reverbFilter.reverbPreset = FootstepSettings.SceneReverbPreset;
            }
        }
    }
}
