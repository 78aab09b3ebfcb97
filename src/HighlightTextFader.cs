using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows or hides through CanvasFader, with an optional delay before showing. A fade asked for
/// while inactive is queued and started on the next OnEnable.
/// </summary>
[RequireComponent(typeof(CanvasFader))]
public class HighlightTextFader : MonoBehaviour
{
	public float delayTime;
	public float fadeInTime;
	public float fadeOutTime;
	private CanvasFader fader;
	private Func<IEnumerator> queuedFade;
	private bool isVisible;

	private CanvasFader Fader
	{
		get
		{
			if (this.fader == null)
			{
				this.fader = this.GetComponent<CanvasFader>();
			}

			return this.fader;
		}
	}

	private Coroutine delayRoutine;

	private void OnEnable()
	{
		if (this.queuedFade != null)
		{
			this.delayRoutine = this.StartCoroutine(this.queuedFade());
			this.queuedFade = null;
		}
		else
		{
			// make sure the fader is invisible. Otherwise, if you switch views the UI just pops straight in.
			isVisible = false;
			this.Fader.SetVisible(false);
		}
	}

	private void OnDisable()
	{
		isVisible = false;
		this.Fader.SetVisible(false);
	}

	/// <summary>
	/// Show or hide the Text
	/// </summary>
	public void SetVisible(bool shouldBeVisible, bool doFade = false, bool skipDelay = false)
	{
		// Any pending delay or queued fade is cancelled first, so the newest request wins.
		this.StopDelay();

		// A fade changes isVisible only once the delay ends, so a request during the delay that
		// matches the old state just cancels.
		if (shouldBeVisible == this.isVisible)
		{
			return;
		}

		// Grab delay time
		if (!doFade || (!shouldBeVisible && !this.isVisible))
		{
			this.isVisible = shouldBeVisible;
			this.Fader.SetVisible(shouldBeVisible);
			return;
		}

		// Only showing is delayed. Hiding starts at once.
		var useDelay = !skipDelay && shouldBeVisible && !Mathf.Approximately(this.delayTime, 0);

		if (this.isActiveAndEnabled)
		{
			// never run coroutine if this isn't ACTIVE!
			delayRoutine = StartCoroutine(PerformFade(shouldBeVisible, useDelay));
		}
		else
		{
			this.queuedFade = () => PerformFade(shouldBeVisible, useDelay);
		}
	}

	private IEnumerator PerformFade(bool shouldBeVisible, bool useDelay)
	{
		if (useDelay)
		{
			yield return new WaitForSeconds(this.delayTime);
		}

		isVisible = shouldBeVisible;

		// Perform fade
		if (isVisible)
		{
			this.Fader.FadeIn(fadeInTime);
		}
		else
		{
			this.Fader.FadeOut(fadeOutTime);
		}
	}

	private void StopDelay()
	{
		this.queuedFade = null;
		if (this.delayRoutine != null)
		{
			StopCoroutine(this.delayRoutine);
			this.delayRoutine = null;
		}
	}
}
