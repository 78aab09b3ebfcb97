using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quick script to get my signature on this game
/// </summary>
public class Signature : MonoBehaviour
{
	/// <summary>
	/// How long it takes to sign
	/// </summary>
	public float signDur = 2f;

	/// <summary>
	/// Internal bool if the book is being signed
	/// </summary>
	private bool startSign;

	/// <summary>
	/// The image component with a linear fill
	/// </summary>
	private Image imgSignature;

	/// <summary>
	/// The sound to make when signing the book
	/// </summary>
	private AC.Sound signSound;

	/// <summary>
	/// Signs the book!
	/// </summary>
	public void SignBook()
	{
		// Signing starts only when both the Image and the Sound are present.
		if (imgSignature && signSound)
		{
			startSign = true;
			signSound.Play();
		}
	}

	void Update()
	{
		// Haha writing go brr
		if (startSign)
		{
			// Fill rises by 1/signDur per second, e.g. 0.5 per second when signDur is 2; the sound
			// stops once it is full.
			imgSignature.fillAmount += (1f / signDur) * Time.deltaTime;

			if (imgSignature.fillAmount >= 1f)
			{
				startSign = false;
				signSound.Stop();
			}
		}
	}

	private void OnEnable()
	{
		startSign = false;
		imgSignature = GetComponent<Image>();
		signSound = GetComponent<AC.Sound>();

		// Ensure view
		if (imgSignature)
		{
			imgSignature.fillAmount = 0f;
		}
	}
}
