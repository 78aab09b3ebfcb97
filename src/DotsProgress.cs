/*
 * Animates a repeating ".", "..", "..." progress text placed just after a neighbouring text.
 * StartProgress restarts the loop, and StopProgress ends it and clears the text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class DotsProgress : MonoBehaviour
{
	public float SecondsPerDot = 0.5f;
	public RectTransform TextToTheLeft;
	public bool RunRealtime;
	
	Text text;
	private Coroutine progressRoutine;
	
	public void OnEnable()
	{
		text = GetComponent<Text>();
		UpdatePosition();
	}

	public void StartProgress()
	{
		UpdatePosition();
		StopProgress();
		progressRoutine = StartCoroutine(RunProgress());
	}

	public void StopProgress()
	{
		if (progressRoutine != null) {
			StopCoroutine(progressRoutine);
			progressRoutine = null;
			// The text is only cleared when a loop was running.
			text.text = "";
		}
	}

	// Match TextToTheLeft vector with UI text object (required since modal could change size)
	public void OnGUI() {
		if (Event.current.type == EventType.Layout) {
			UpdatePosition();
		}
	}

	public void UpdatePosition() {
		// The dots are offset by half the neighbour's width: a neighbour at x 100 that is 200 wide
		// puts them at x 200.
		text.rectTransform.localPosition = TextToTheLeft.localPosition + new Vector3(TextToTheLeft.sizeDelta.x / 2, 0);
	}

	IEnumerator RunProgress()
	{
		while (true)
		{
			text.text = ".";
			yield return WaitForDot();
			text.text = "..";
			yield return WaitForDot();
			text.text = "...";
			yield return WaitForDot();
		}
	}

	object WaitForDot()
	{
		if (RunRealtime)
		{
			// Realtime waits keep the dots moving when the time scale is zero.
			return new WaitForSecondsRealtime(SecondsPerDot);
		}
		return new WaitForSeconds(SecondsPerDot);
	}
}
