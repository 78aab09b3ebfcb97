using System.Collections;
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Controls the padlock minigame logic for the SFI chapter
/// </summary>
public class Padlock : MonoBehaviour
{
	/// <summary>
	/// Holds the sprites for the first digit slot
	/// </summary>
	public Sprite[] sprPoolOne;

	/// <summary>
	/// Holds the sprites for the second digit slot
	/// </summary>
	public Sprite[] sprPoolTwo;

	/// <summary>
	/// Holds the sprites for the third digit slot
	/// </summary>
	public Sprite[] sprPoolThree;

	/// <summary>
	/// Holds the sprites for the fourth digit slot
	/// </summary>
	public Sprite[] sprPoolFour;

	/// <summary>
	/// Holds the translated unlocked image option
	/// </summary>
	public TranslationImages unlocked;

	/// <summary>
	/// The image component of the first slot
	/// </summary>
	public Image imgDigOne;

	/// <summary>
	/// The image component of the second slot
	/// </summary>
	public Image imgDigTwo;

	/// <summary>
	/// The image component of the third slot
	/// </summary>
	public Image imgDigThree;

	/// <summary>
	/// The image component of the fourth slot
	/// </summary>
	public Image imgDigFour;

	/// <summary>
	/// The translated image component
	/// </summary>
	private TranslatedImage background;

	/// <summary>
	/// The called action list that completes the puzzle
	/// </summary>
	public CallAL unlockPadLock;

	/// <summary>
	/// Internal bool to check if the padlock is unlocking
	/// </summary>
	private bool bIsUnlocking = false;

	/// <summary>
	/// The unlock cutscene coroutine
	/// </summary>
	private Coroutine padlockCoroutine;

	/// <summary>
	/// The padlock variable
	/// </summary>
	private AC.Variables variables;

	/// <summary>
	/// Digits live in the Variables component on this object; variables 0 to 3 must exist and hold
	/// integers.
	/// </summary>
	private int firstDig
	{
		get
		{
			return variables.GetVariable(0).IntegerValue;
		}
		set
		{
			variables.GetVariable(0).IntegerValue = value;
		}
	}

	private int secondDig
	{
		get
		{
			return variables.GetVariable(1).IntegerValue;
		}
		set
		{
			variables.GetVariable(1).IntegerValue = value;
		}
	}

	private int thirdDig
	{
		get
		{
			return variables.GetVariable(2).IntegerValue;
		}
		set
		{
			variables.GetVariable(2).IntegerValue = value;
		}
	}

	private int fourthDig
	{
		get
		{
			return variables.GetVariable(3).IntegerValue;
		}
		set
		{
			variables.GetVariable(3).IntegerValue = value;
		}
	}

	/// <summary>
	/// Called when a menu element has been clicked - turns the matching digit
	/// </summary>
	private void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int _buttonPressed)
	{
		// If the received menu is the padlock, continue with our logic
		if (_menu.title == "Padlock")
		{
			// Up or down depending on what slot was pressed
			int dir = (_slot == 0 ? 1 : -1);

			// Only elements titled Button1 to Button4 turn a digit; other elements of this menu
			// are ignored.
			switch (_element.title)
			{
				case "Button1":
					firstDig += dir;

					// No overflows or underflows
					if (firstDig == 10)
					{
						// Wraps 9 + 1 to 0 and 0 - 1 to 9.
						firstDig = 0;
					}
					else if (firstDig < 0)
					{
						firstDig = 9;
					}

					// Find the correct digit image and set it
					for (int i = 0; i < 10; i++)
					{
						if (i == firstDig)
						{
							// Each pool needs at least ten sprites indexed by digit; the code is
							// checked only after a digit actually changes.
							imgDigOne.sprite = sprPoolOne[i];

							CheckCombo();
							break;
						}
					}
					break;

				case "Button2":
					secondDig += dir;

					// No overflows or underflows
					if (secondDig == 10)
					{
						secondDig = 0;
					}
					else if (secondDig < 0)
					{
						secondDig = 9;
					}

					// Find the correct digit image and set it
					for (int i = 0; i < 10; i++)
					{
						if (i == secondDig)
						{
							imgDigTwo.sprite = sprPoolTwo[i];

							CheckCombo();
							break;
						}
					}
					break;

				case "Button3":
					thirdDig += dir;

					// No overflows or underflows
					if (thirdDig == 10)
					{
						thirdDig = 0;
					}
					else if (thirdDig < 0)
					{
						thirdDig = 9;
					}

					// Find the correct digit image and set it
					for (int i = 0; i < 10; i++)
					{
						if (i == thirdDig)
						{
							imgDigThree.sprite = sprPoolThree[i];

							CheckCombo();
							break;
						}
					}
					break;

				case "Button4":
					fourthDig += dir;

					// No overflows or underflows
					if (fourthDig == 10)
					{
						fourthDig = 0;
					}
					else if (fourthDig < 0)
					{
						fourthDig = 9;
					}

					// Find the correct digit image and set it
					for (int i = 0; i < 10; i++)
					{
						if (i == fourthDig)
						{
							imgDigFour.sprite = sprPoolFour[i];

							CheckCombo();
							break;
						}
					}
					break;
			}
		}
	}

	/// <summary>
	/// Unlocks the padlock
	/// </summary>
	private IEnumerator StartUnlock()
	{
		// The cutscene blocks input during the 0.75 second delay; the flag lets OnSkip finish the
		// unlock early.
		bIsUnlocking = true;
		KickStarter.stateHandler.StartCutscene();
		yield return new WaitForSeconds(0.75f);

		// Apply the new image
		background.SetImage(unlocked);
		KickStarter.stateHandler.EndCutscene();

		// Unlock the puzzle
		unlockPadLock.Call("Call");

		bIsUnlocking = false;
		yield return null;
	}

	/// <summary>
	/// Checks for the cutscene skip button - to skip the unlock
	/// </summary>
	public void Update()
	{
		if (KickStarter.playerInput.InputGetButtonDown("EndCutscene"))
		{
			OnSkip();
		}
	}

	/// <summary>
	/// Called when the cutscene skip button is pressed - force finishes the unlocking
	/// </summary>
	public void OnSkip()
	{
		// Outside the delay this does nothing; inside it, it performs the same closing steps as
		// StartUnlock so the puzzle still ends unlocked.
		if (bIsUnlocking)
		{
			if (padlockCoroutine != null)
			{
				StopCoroutine(padlockCoroutine);
			}
			// Cleared first so a second skip press cannot call the action list again.
			bIsUnlocking = false;
			background.SetImage(unlocked);
			KickStarter.stateHandler.EndCutscene();
			unlockPadLock.Call("Call");
		}
	}

	/// <summary>
	/// Checks if the code has been cracked
	/// </summary>
	private void CheckCombo()
	{
		// Each digit is 0 to 9, so this is always four characters, e.g. 3, 2, 1, 5 gives "3215".
		string comboCheck = string.Format("{0}{1}{2}{3}", firstDig, secondDig, thirdDig, fourthDig);

		// Obtain the correct combination based on language
		string combo;
		// Names must match the language names exactly; any unlisted language falls to the default,
		// which shares its code with Brazilian Portuguese.
		switch (Options.GetLanguageName())
		{
			case "German":
				combo = "4125";
				break;
			case "French":
				combo = "5413";
				break;
			case "Polish":
				combo = "3151";
				break;
			case "Italian":
				combo = "1253";
				break;
			case "Spanish":
				combo = "5225";
				break;
			case "Brazilian Portuguese":
				combo = "3215";
				break;
			case "Russian":
				combo = "5343";
				break;
			default:
				combo = "3215";
				break;
		}

		// If they match - unlock!
		if (comboCheck == combo)
		{
			padlockCoroutine = StartCoroutine(StartUnlock());
		}
	}

	/// <summary>
	/// Handles the button transition mode for input method changes
	/// </summary>
	/// <param name="newMethod">The new input method</param>
	public void OnInputChanged(InputMethod newMethod)
	{
		// Sprite-swap highlights are shown only for keyboard or controller; with other input
		// methods the buttons show no transition.
		var padlock = PlayerMenus.GetMenuWithName("Padlock");

		// Make sure the menu exists
		if (padlock)
		{
			// Button nav or none
			Selectable.Transition trans = newMethod == InputMethod.KeyboardOrController ? Selectable.Transition.SpriteSwap : Selectable.Transition.None;

			foreach (MenuElement element in padlock.elements)
			{
				MenuButton button = element as MenuButton;

				// Cast correctly then check for button - make sure the button is there
				if (button && button.uiButton)
				{
					// Apply the new transition mode
					button.uiButton.transition = trans;
				}
			}
		}
	}

	private void OnEnable()
	{
		// TranslatedImage and Variables are expected on this same GameObject.
		background = GetComponent<TranslatedImage>();
		variables = GetComponent<Variables>();
		EventManager.OnMenuElementClick += OnMenuElementClick;
		RewiredInputListener.InputMethodChanged += OnInputChanged;
		// Applied now because the event fires only on later changes.
		OnInputChanged(KickStarter.settingsManager.inputMethod);
	}

	private void OnDisable()
	{
		// Halt the unlock if this element gets disabled - important for the padlock's gimmick
		if (bIsUnlocking)
		{
			// Ending the cutscene keeps the game from staying in cutscene state if disabled during
			// the delay; the unlock is then not applied.
			bIsUnlocking = false;
			StopCoroutine(padlockCoroutine);
			KickStarter.stateHandler.EndCutscene();
		}

		EventManager.OnMenuElementClick -= OnMenuElementClick;
		RewiredInputListener.InputMethodChanged -= OnInputChanged;
	}

	/// <summary>
	/// Moves the selection between buttons
	/// </summary>
	/// <param name="_Dir">From MoveDirection -> 0 is left, 2 is right</param>
	public void OnNavigation(int _Dir)
	{
		// Left is passed as slot 1 and lowers the digit, Right as slot 0 and raises it; up and
		// down return early without a sound.
		MoveDirection _MoveDirection = (MoveDirection)_Dir;
		var padlock = PlayerMenus.GetMenuWithName("Padlock");

		// Make sure both the menu and the currently selected object exist
		if (padlock && KickStarter.playerMenus.EventSystem.currentSelectedGameObject != null)
		{
			MenuElement curElem = null;
			foreach (MenuElement element in padlock.elements)
			{
				MenuButton button = element as MenuButton;

				// Cast correctly then check for button - make sure the button is there
				// and that the button's gameobject is the same as the current selection
				if (button && button.uiButton && button.uiButton.gameObject == KickStarter.playerMenus.EventSystem.currentSelectedGameObject)
				{
					curElem = element;
					break;
				}
			}

			if (curElem != null)
			{
				if (_MoveDirection == MoveDirection.Left)
				{
					OnMenuElementClick(padlock, curElem, 1, 0);
				}
				else if (_MoveDirection == MoveDirection.Right)
				{
					OnMenuElementClick(padlock, curElem, 0, 0);
				}
				else
				{
					return;
				}

				// Also play back their click sound if they have it assigned
				if (curElem.clickSound != null && KickStarter.sceneSettings != null)
				{
					KickStarter.sceneSettings.defaultSound.ChangeRelativeVolume(1f, 0f);
					KickStarter.sceneSettings.PlayDefaultSound(curElem.clickSound, false);
				}
			}
		}
	}
}
