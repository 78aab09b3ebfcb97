/*
 * Plays keyboard sounds for an InputField or Text by comparing its text length each frame. A
 * longer text plays a random key press sound. A shorter text plays the erase sound once, until the
 * erase button is pressed again. After a game load finishes, or while Escape is held, the length
 * is resynced silently so that bulk text changes make no sound.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class InputSfx : MonoBehaviour
{
	InputField inputField;
	Text text;
	int currentLength;

	public Sound Sound;
	public KeyboardInputSounds KeyboardSounds;
	bool holdErasing;

	public static bool SimulateHoldErase;

	bool skipNextUpdate = false;

	void Start()
	{
		inputField = GetComponent<InputField>();
		text = GetComponent<Text>();

		if (inputField == null && text == null)
		{
			Debug.LogError("Needs an inputfield or text to simulate input sounds for.");
		}

		currentLength = GetTextLength();
	}

	void Update()
	{
		//reset when the user presses erase again
		if (holdErasing == true && 
			SimulateHoldErase == false && 
			KickStarter.playerInput.InputGetButtonDown("KeyboardErase"))
		{
			holdErasing = false;
		}

		// GetTextLength returns 0 when neither component exists, so the component then stays
		// silent.
		int currentTextLength = GetTextLength();
		// A load sets skipNextUpdate, so the next frame takes the loaded length as the baseline
		// instead of playing a sound for it.
		if (skipNextUpdate || Input.GetKey(KeyCode.Escape))
		{
			currentLength = currentTextLength;
			skipNextUpdate = false;
		}

		if (currentLength == currentTextLength)
		{
			return;
		}

		if (currentTextLength > currentLength)
		{
			Sound.Play(KeyboardSounds.GetRandomPress());
		}
		//only specify erase once when holding it
		else if (holdErasing == false)
		{
			holdErasing = true;
			Sound.Play(KeyboardSounds.Erase);
		}

		currentLength = currentTextLength;
	}

	int GetTextLength()
	{
		if (inputField != null)
		{
			return inputField.text.Length;
		}
		else if (text != null)
		{
			return text.text.Length;
		}

		return 0;
	}

	void OnEnable()
	{
		EventManager.OnFinishLoading += FinishedLoading;

		currentLength = GetTextLength();
	}

	void OnDisable()
	{
		EventManager.OnFinishLoading -= FinishedLoading;
	}

	void FinishedLoading()
	{
		skipNextUpdate = true;
	}
}
