/*
 * Snaps an angle to ten-degree slices to choose an arrow sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArrowRotation : MonoBehaviour
{
	public List<Sprite> rotationSprites = new List<Sprite>();

	Image arrowImage;

	const float degreesPerSlice = 360f / 36;

	public void OnEnable()
	{
		arrowImage = GetComponent<Image>();
	}

	public void SetRotation(float inputAngle)
	{
		// Example: -5 gives 355, and 35.5 rounds to 36, which wraps to sprite 0 when there are 36
		// sprites.
		int index = Mathf.RoundToInt((inputAngle + 360) % 360 / degreesPerSlice);
		arrowImage.sprite = rotationSprites[index % rotationSprites.Count];
	}
}
