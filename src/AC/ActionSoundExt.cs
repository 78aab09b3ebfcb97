/*
 * Plays, fades or stops a Sound like the inherited sound action, and also sets a relative volume
 * when a clip is assigned to play or fade in. Run works in two phases keyed on isRunning. The
 * first call starts the operation and may return a delay, and later calls poll until the sound
 * stops or, for a fade-out, end at once. Starting music first ends other music through every Sound
 * found in the scene.
 */
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public class ActionSoundExt : ActionSound
	{
		public float volume = 1f;

		public ActionSoundExt ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Sound;
			title = "Play";
			description = "Extended version of Play Sound with volume control.";
		}

		public override float Run ()
		{
			if (runtimeSound == null)
			{
				return 0f;
			}
			
			if (!isRunning)
			{
				isRunning = true;

				// A repeated play or fade-in is skipped if the same clip is already playing, or
				// any audio when no clip is set.
				if (ignoreIfPlaying)
				{
					if (soundAction == SoundAction.Play || soundAction == SoundAction.FadeIn)
					{
						if ((audioClip != null && runtimeSound.IsPlaying (audioClip)) || (audioClip == null && runtimeSound.IsPlaying ()))
						{
							isRunning = false;
							return 0f;
						}						
					}
				}
				
				// The clip and volume are applied only when both a clip and an AudioSource exist;
				// otherwise the Sound keeps its current clip and volume.
				if (audioClip && runtimeSound.GetComponent <AudioSource>())
				{
					if (soundAction == SoundAction.Play || soundAction == SoundAction.FadeIn)
					{
						runtimeSound.GetComponent <AudioSource>().clip = audioClip;
						runtimeSound.ChangeRelativeVolume (volume, 0f);
					}
				}
					
				if (runtimeSound.soundType == SoundType.Music)
				{
					if (soundAction == SoundAction.Play || soundAction == SoundAction.FadeIn)
					{
						Sound[] allSound = UnityEngine.Object.FindObjectsOfType (typeof (Sound)) as Sound[];
						foreach (Sound sound in allSound)
						{
							sound.EndOld (SoundType.Music, runtimeSound);
						}
					}
				}
				
				if (soundAction == SoundAction.Play)
				{
					// Play needs a clip, and without one nothing starts. A waited non-looping play
					// returns defaultPauseTime, and later calls poll IsPlaying.
					if (audioClip)
					{
						runtimeSound.Play (loop);
						if (!loop && willWait)
						{
							return defaultPauseTime;
						}
					}
				}
				else if (soundAction == SoundAction.FadeIn)
				{
					// A zero or negative fadeTime plays at once without waiting.
					if (fadeTime <= 0f)
					{
						runtimeSound.Play (loop);
					}
					else
					{
						runtimeSound.FadeIn (fadeTime, loop);
						if (!loop && willWait)
						{
							return defaultPauseTime;
						}
					}
				}
				else if (soundAction == SoundAction.FadeOut)
				{
					if (fadeTime <= 0f)
					{
						runtimeSound.Stop ();
					}
					else
					{
						runtimeSound.FadeOut (fadeTime);

						// For a fade-out the wait is the fade itself, 2 s for a fadeTime of 2,
						// after which the next call ends the action.
						if (willWait)
						{
							return fadeTime;
						}
					}
				}
				else if (soundAction == SoundAction.Stop)
				{
					runtimeSound.Stop ();

					if (affectChildren)
					{
						// Iterating the transform reaches direct children only, so deeper Sounds
						// keep playing.
						foreach (Transform child in runtimeSound.transform)
						{
							if (child.GetComponent <Sound>())
							{
								child.GetComponent <Sound>().Stop ();
							}
						}
					}
				}
			}
			
			else
			{
				if (soundAction == SoundAction.FadeOut)
				{
					isRunning = false;
					return 0f;
				}
				else
				{
					if (runtimeSound.IsPlaying ())
					{
						return defaultPauseTime;
					}
					else
					{
						isRunning = false;
					}
				}
			}
			// Reached when nothing needs waiting, or when polling found the sound stopped.
			isRunning = false;
			return 0f;
		}
	}

}
