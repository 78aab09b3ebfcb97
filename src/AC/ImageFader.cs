/*
 * Fades a UI Image, optionally with its child Images, to opaque or transparent using unscaled
 * time. Fade stops any running fade, then either starts FadeRoutine or snaps to the end state.
 * FadeRoutine picks a starting alpha and back-dates fadeStartTime so that DoFade's linear formula
 * resumes from that alpha. DoFade then updates alpha each frame until it passes 1 or 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace AC
{

	public class ImageFader : MonoBehaviour
	{

		public Image image;
		public bool affectChildren = false;

		[HideInInspector]
		public bool isFading;
		[HideInInspector]
		public float fadeStartTime;
		[HideInInspector]
		public float fadeTime;
		[HideInInspector]
		public FadeType fadeType;

		/// <summary>
		/// Stays null unless affectChildren was set at Awake; SetAlpha and SetEnabledState then
		/// touch only image.
		/// </summary>
		Image[] childImages = null;

		Coroutine currentFadeRoutine;



		void Awake ()
		{
			isFading = false;

			if (affectChildren)
			{
				childImages = image.GetComponentsInChildren<Image>();
			}
		}


		public void SetAlpha (float _alpha)
		{
			if (affectChildren && childImages != null)
			{
				foreach (Image childImage in childImages)
				{
					SetSpriteAlpha (childImage, _alpha);
				}
			}
			else
			{
				SetSpriteAlpha (image, _alpha);
			}

			Update();
		}


		public float GetAlpha ()
		{
			return image.color.a;
		}


		public void Fade (FadeType fadeType, float fadeTime, bool forceCompleteTransition = true, Texture2D temporaryTexture = null, bool waitUntilUnpaused = false)
		{
			this.fadeTime = fadeTime;
			this.fadeType = fadeType;

			if (currentFadeRoutine != null)
			{
				StopCoroutine (currentFadeRoutine);
				currentFadeRoutine = null;
			}

			// A zero or negative duration skips the coroutine and snaps to the final alpha, so
			// DoFade never divides by it.
			if (this.fadeTime > 0f)
			{
				currentFadeRoutine = StartCoroutine (FadeRoutine (forceCompleteTransition, temporaryTexture, waitUntilUnpaused));
			}
			else
			{
				if (temporaryTexture != null)
				{
					SetTemporaryTexture (temporaryTexture);
				}

				EndFade ();
			}
		}


		IEnumerator FadeRoutine (bool forceCompleteTransition, Texture2D temporaryTexture, bool waitUntilUnpaused)
		{
			// With waitUntilUnpaused, the fade does not start, and isFading stays false, until the
			// save system reports no game loading.
			while (waitUntilUnpaused && KickStarter.saveSystem.loadingGame != LoadingGame.No)
			{
				yield return new WaitForEndOfFrame ();
			}

			isFading = true;

			float normalisedTargetAlpha = GetAlpha ();

			if (forceCompleteTransition)
			{
				// Forcing the full transition restarts a fade-in from 0 and a fade-out from 1,
				// whatever the current alpha.
				normalisedTargetAlpha = (fadeType == FadeType.fadeIn) ? 0f : 1f;
				SetAlpha (normalisedTargetAlpha);
			}

			if (fadeType == FadeType.fadeOut)
			{
				// Back-dates the start so the fade resumes from the current alpha in DoFade; e.g.
				// alpha 0.5 and fadeTime 2 puts the start 3 seconds earlier.
				fadeStartTime = Time.unscaledTime - ((2f - normalisedTargetAlpha) * fadeTime);
			}
			else
			{
				// Fade-in counterpart: alpha 0.25 with fadeTime 2 sets the start 2.5 seconds
				// earlier, so DoFade's first value is -1 + 1.25 = 0.25.
				fadeStartTime = Time.unscaledTime - ((1f + normalisedTargetAlpha) * fadeTime);
			}

			if (temporaryTexture != null)
			{
				SetTemporaryTexture (temporaryTexture);
			}

			yield return DoFade ();
		}


		public void ShowInstant (Texture2D temporaryTexture)
		{
			SetAlpha (1f);
			SetTemporaryTexture (temporaryTexture);
		}


		public void HideInstant ()
		{
			SetAlpha (0f);
		}


		void SetTemporaryTexture (Texture2D temporaryTexture)
		{
			image.sprite = Sprite.Create (temporaryTexture, new Rect (0, 0, temporaryTexture.width, temporaryTexture.height), new Vector2 (0.5f, 0.5f));
		}


		void EndFade ()
		{
			isFading = false;

			if (fadeType == FadeType.fadeIn)
			{
				SetAlpha (1f);
			}
			else
			{
				SetAlpha (0f);
			}
		}


		void SetSpriteAlpha (Image _image, float alpha)
		{
			Color color = _image.color;
			color.a = alpha;
			_image.color = color;
		}


		void SetEnabledState (bool value)
		{
			image.enabled = value;

			if (affectChildren && childImages != null)
			{
				foreach (Image childImage in childImages)
				{
					childImage.enabled = value;
				}
			}
		}


		private IEnumerator DoFade ()
		{
			SetEnabledState (true);

			float alpha = GetAlpha ();

			if (fadeType == FadeType.fadeIn)
			{
				while (alpha < 1f)
				{
					// Unscaled time keeps the fade running while Time.timeScale is 0; the last
					// step can overshoot 1 slightly.
					alpha = -1f + ((Time.unscaledTime - fadeStartTime) / fadeTime);
					SetAlpha (alpha);
					yield return null;
				}
			}
			else
			{
				while (alpha > 0f)
				{
					alpha = 2f - ((Time.unscaledTime - fadeStartTime) / fadeTime);
					SetAlpha (alpha);
					yield return null;
				}
			}

			// Snaps alpha to exactly 1 or 0 after any overshoot and clears isFading.
			EndFade ();
		}


		void Update ()
		{
		}
	}

}
