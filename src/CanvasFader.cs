using System.Collections;
using UnityEngine;

// Fade a Canvas element by controlling CanvasGroup alpha
[RequireComponent(typeof(CanvasGroup))]
public class CanvasFader : MonoBehaviour
{
	public Coroutine fadeRoutine { get; private set; }
	private CanvasGroup canvasGroup;
	private float start;
	private float target;
	public float FadeTime;

	private void OnEnable()
	{
		this.canvasGroup = this.GetComponent<CanvasGroup>();
	}

	// Fade it in / Show it without fading
	public void FadeIn(float fadeInTime = 0f)
	{
		SetFadeTime(fadeInTime);
		this.start = 0f;
		this.target = 1f;
		this.StopFade();
		this.fadeRoutine = this.StartCoroutine(this.Fade());
	}

	// Fade it out / Hide it without fading
	public void FadeOut(float fadeOutTime = 0f)
	{
		SetFadeTime(fadeOutTime);
		this.start = 1f;
		this.target = 0f;
		this.StopFade();
		this.fadeRoutine = this.StartCoroutine(this.Fade());
	}

	private void SetFadeTime(float newFadeTime)
    {
		// A time of 0 keeps the last FadeTime, so FadeIn() with no argument uses the inspector
		// value.
		if (!Mathf.Approximately(newFadeTime, 0f))
		{
			this.FadeTime = newFadeTime;
		}
	}

	private IEnumerator Fade()
	{
		var startTime = Time.time;
		// Converts the current alpha into time already spent. Worked example: fading in from alpha
		// 0.5 with FadeTime 2 starts at 1 second.
		var alreadyElapsed = (this.canvasGroup.alpha - this.start) / (this.target - this.start) * this.FadeTime;

		float NormalisedTime() => (Time.time - startTime + alreadyElapsed) / this.FadeTime;

		// Was having problems with the normalised time never reaching 1
		while (NormalisedTime() <= 1f)
		{
			this.canvasGroup.alpha = Mathf.Lerp(this.start, this.target, NormalisedTime());

			yield return null;
		}

		// Ensure we're in target value
		this.canvasGroup.alpha = this.target;

		this.fadeRoutine = null;
	}

	public void StopFade()
	{
		// fadeRoutine is left set here, so a fade stopped this way never reads as finished in
		// IsFinished.
		if (this.fadeRoutine != null)
		{
			StopCoroutine(this.fadeRoutine);
		}
	}

	public void SetVisible(bool isVisible)
	{
		this.canvasGroup.alpha = isVisible ? 1 : 0;
	}
}
