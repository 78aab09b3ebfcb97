/*
 * Shows an arrow image to the left of text and sways it horizontally while it is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionArrowPlacement : MonoBehaviour
{
	public Image RightArrow;

	public float AnimSpeed;

	public int OffsetFromText;

	private float startTime;

	public void Show()
	{
		RightArrow.gameObject.SetActive(value: true);
		RightArrow.rectTransform.anchoredPosition = new Vector3(-OffsetFromText, 1f);
		startTime = Time.time;
	}

	public void Hide()
	{
		RightArrow.gameObject.SetActive(value: false);
	}

	public void SetColor(Color color)
	{
		RightArrow.color = color;
	}

	public void Update()
	{
		if (RightArrow.gameObject.activeSelf)
		{
			// Cosine moves x one unit either side of -OffsetFromText, with AnimSpeed in radians
			// per second. Show restarts the cycle.
			float angle = (Time.time - startTime) * AnimSpeed;
			RightArrow.rectTransform.anchoredPosition = new Vector3(-OffsetFromText + Mathf.Cos(angle), 1f);
		}
	}
}
