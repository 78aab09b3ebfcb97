// Plain stand-in for the Adventure Creator toolkit: Sound.
using UnityEngine;

namespace AC
{
	// Plays through the AudioSource on its GameObject (added if missing); fades change the relative volume over time.
	[RequireComponent(typeof(AudioSource))]
	public class Sound : MonoBehaviour
	{
		public SoundType soundType = SoundType.SFX;
		public float relativeVolume = 1f;
		float targetVolume = 1f, fadeSpeed;
		bool stopAfterFade;

		public AudioSource audioSource
		{
			get
			{
				AudioSource source = GetComponent<AudioSource>();
				return source != null ? source : gameObject.AddComponent<AudioSource>();
			}
		}

		public AudioClip CurrentClip
		{
			get { return audioSource.clip; }
			set { audioSource.clip = value; }
		}

		public void Play()
		{
			Play(audioSource.loop);
		}

		public void Play(bool loop)
		{
			fadeSpeed = 0f;
			audioSource.loop = loop;
			ForceUpdateVolume();
			audioSource.Play();
		}

		/// <summary>
		/// This stub ignores samplePoint, while Adventure Creator starts the clip from that sample.
		/// </summary>
		public void Play(AudioClip clip, bool loop = false, int samplePoint = 0)
		{
			audioSource.clip = clip;
			Play(loop);
		}

		public bool IsPlaying()
		{
			return audioSource.isPlaying;
		}

		public bool IsPlaying(AudioClip clip)
		{
			return audioSource.isPlaying && audioSource.clip == clip;
		}

		public void FadeIn(float fadeTime, bool loop, int samplePoint = 0)
		{
			float volume = relativeVolume;
			Play(loop);
			if (fadeTime > 0f)
			{
				relativeVolume = 0f;
				ChangeRelativeVolume(volume, fadeTime);
			}
		}

		public void FadeOut(float fadeTime)
		{
			if (fadeTime <= 0f)
			{
				Stop();
				return;
			}
			ChangeRelativeVolume(0f, fadeTime);
			stopAfterFade = true;
		}

		public void Stop()
		{
			fadeSpeed = 0f;
			stopAfterFade = false;
			audioSource.Stop();
		}

		public void SetVolume(float volume)
		{
			relativeVolume = volume;
			fadeSpeed = 0f;
			ForceUpdateVolume();
		}

		public void ChangeRelativeVolume(float newVolume, float changeTime)
		{
			targetVolume = newVolume;
			if (changeTime <= 0f)
			{
				SetVolume(newVolume);
				return;
			}
			fadeSpeed = Mathf.Abs(newVolume - relativeVolume) / changeTime;
		}

		/// <summary>
		/// This stub sets the relative volume alone, while Adventure Creator also scales it by the
		/// player's volume option for the sound type.
		/// </summary>
		public void ForceUpdateVolume()
		{
			audioSource.volume = relativeVolume;
		}

		// Stops the other sounds of the type, except this one and the one given.
		public void EndOld(SoundType _soundType, Sound ignoreSound)
		{
			foreach (Sound sound in FindObjectsOfType<Sound>())
			{
				if (sound != this && sound != ignoreSound && sound.soundType == _soundType && sound.IsPlaying())
				{
					sound.Stop();
				}
			}
		}

		void Update()
		{
			if (fadeSpeed <= 0f)
			{
				return;
			}
			relativeVolume = Mathf.MoveTowards(relativeVolume, targetVolume, fadeSpeed * Time.unscaledDeltaTime);
			ForceUpdateVolume();
			if (relativeVolume == targetVolume)
			{
				fadeSpeed = 0f;
				if (stopAfterFade)
				{
					Stop();
				}
			}
		}
	}
}
